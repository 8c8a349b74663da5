// Stand-in for ObsaDex.Win32.ScaleUI (the tray tip bubble's calls): a pixel coordinate in WPF points.
namespace ObsaDex.Win32
{
	public static partial class ScaleUI
	{
		public static double ConvertPixelToPointX(double x) => x / PixelsPerPoint;

		public static double ConvertPixelToPointY(double y) => y / PixelsPerPoint;
	}
}
