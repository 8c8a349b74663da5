// Stand-in for the sibling RecorderUI library's PipPlacement: where a picture-in-picture preview sits in the recording area.
namespace RecorderUI
{
	/// <summary>None is no corner (the preview fills the area); the corners follow CaptureDotNet.WebcamPlacement's order.</summary>
	public enum PipPlacement
	{
		None,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
	}
}
