// Stand-in for the Selection library's ScrollDetectorWrapper: an empty type that the container registers for the native capture engine; no file of this project calls its members.
namespace Selection
{
	public interface IScrollDetector { }

	public interface IScrollDetectorWrapper { }

	public class ScrollDetectorWrapper : IScrollDetector, IScrollDetectorWrapper { }
}
