// Stand-in for the Selection library's CaptureTiming: an empty type that the container registers for the native capture engine; no file of this project calls its members.
namespace Selection
{
	public interface ICaptureTiming { }

	public class CaptureTiming : ICaptureTiming { }
}
