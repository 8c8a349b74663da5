// Stand-in for the sibling Selection library's ScrollingCaptureResult: how a scrolling (panoramic) capture ended.
namespace Selection.UI
{
	public enum ScrollingCaptureResult
	{
		Completed,
		Cancelled,
		Failed
	}
}
