// Stand-in for WPFCommonControls.Direction: one of the four arrow directions.
namespace WPFCommonControls
{
	public enum Direction
	{
		Up,
		Down,
		Left,
		Right
	}
}
