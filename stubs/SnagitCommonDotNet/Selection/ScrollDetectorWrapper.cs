// Stand-in for the Selection library's ScrollDetectorWrapper: detects scrolling for scrolling captures. The native capture engine resolves it; no file of this project calls its members.
namespace Selection
{
	public interface IScrollDetector { }

	public interface IScrollDetectorWrapper { }

	public class ScrollDetectorWrapper : IScrollDetector, IScrollDetectorWrapper { }
}
