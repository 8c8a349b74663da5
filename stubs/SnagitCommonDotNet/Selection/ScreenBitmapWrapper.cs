// Stand-in for the Selection library's ScreenBitmapWrapper: the bitmap of the screen that a selection is made on. The native capture engine resolves it; no file of this project calls its members.
namespace Selection
{
	public interface IScreenBitmap { }

	public interface IScreenBitmapWrapper { }

	public class ScreenBitmapWrapper : IScreenBitmap, IScreenBitmapWrapper { }
}
