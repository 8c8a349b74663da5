// Stand-in for the Selection library's ScreenBitmapWrapper: an empty type that the container registers for the native capture engine; no file of this project calls its members.
namespace Selection
{
	public interface IScreenBitmap { }

	public interface IScreenBitmapWrapper { }

	public class ScreenBitmapWrapper : IScreenBitmap, IScreenBitmapWrapper { }
}
