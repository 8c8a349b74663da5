// Stand-in for the Selection library's VideoMemoryInvalidateCacheWrapper: drops the cached video memory of the screen. The native capture engine resolves it; no file of this project calls its members.
namespace Selection
{
	public interface IVideoMemoryInvalidateCacheWrapper { }

	public class VideoMemoryInvalidateCacheWrapper : IVideoMemoryInvalidateCacheWrapper { }
}
