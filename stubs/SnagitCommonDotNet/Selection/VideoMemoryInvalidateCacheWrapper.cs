// Stand-in for the Selection library's VideoMemoryInvalidateCacheWrapper: an empty type that the container registers for the native capture engine; no file of this project calls its members.
namespace Selection
{
	public interface IVideoMemoryInvalidateCacheWrapper { }

	public class VideoMemoryInvalidateCacheWrapper : IVideoMemoryInvalidateCacheWrapper { }
}
