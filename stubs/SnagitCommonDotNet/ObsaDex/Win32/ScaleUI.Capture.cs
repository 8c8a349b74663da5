// Stand-in for ObsaDex.Win32.ScaleUI (the one-click panel's call): a point in WPF points to screen pixels.
using System.Windows;

namespace ObsaDex.Win32
{
	public static partial class ScaleUI
	{
		public static Point ConvertPointsToPixels(Point point) => new Point(point.X * PixelsPerPoint, point.Y * PixelsPerPoint);
	}
}
