// Stand-in for ObsaDex.Win32.ScaleUI (the tray tip bubble's and rectangle extensions' calls): pixel coordinates in WPF points and the transforms between the two.
using System.Windows.Media;

namespace ObsaDex.Win32
{
	public static partial class ScaleUI
	{
		public static double ConvertPixelToPointX(double x) => x / PixelsPerPoint;

		public static double ConvertPixelToPointY(double y) => y / PixelsPerPoint;

		public static Transform PointToPixelTransform => new ScaleTransform(PixelsPerPoint, PixelsPerPoint);

		public static Transform PixelToPointTransform => new ScaleTransform(1 / PixelsPerPoint, 1 / PixelsPerPoint);
	}
}
