// Stand-in for WPFCommonControls.CustomShapes.Position: the edge a pointing shape points from, in the shell's screen-edge order.
namespace WPFCommonControls.CustomShapes
{
	public enum Position
	{
		left,
		top,
		right,
		bottom
	}
}
