// Stand-in for the Selection library's CaptureTiming: times the steps of a capture. The native capture engine resolves it; no file of this project calls its members.
namespace Selection
{
	public interface ICaptureTiming { }

	public class CaptureTiming : ICaptureTiming { }
}
