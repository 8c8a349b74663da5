/*
 * Converts rects and sizes between points and pixels using the ScaleUI transforms. Point-to-pixel
 * results are rounded to whole pixels, while pixel-to-point results keep their fractions. A size
 * is converted by placing it in a rect at the origin and reading back the transformed size.
 */
using System.Windows;
using static ObsaDex.Win32.ScaleUI;
// ReSharper disable InconsistentNaming

namespace CaptureDotNet.Utils
{
	internal static class ExtensionMethods
	{
		public static Rect PointsToPixels(this Rect rectInPoints)
		{
			var res = PointToPixelTransform.TransformBounds(rectInPoints);
			return new Rect(System.Math.Round(res.X), System.Math.Round(res.Y), System.Math.Round(res.Width), System.Math.Round(res.Height));
		}

		public static Rect PixelsToPoints(this Rect rectInPixels) => PixelToPointTransform.TransformBounds(rectInPixels);

		public static Size PointsToPixels(this Size sizeInPoints)
		{
			var r = new Rect
			{
				Size = sizeInPoints
			};
			r = r.PointsToPixels();
			return r.Size;
		}

		public static Size PixelsToPoints(this Size sizeInPixels)
		{
			var r = new Rect
			{
				Size = sizeInPixels
			};
			r = r.PixelsToPoints();
			return r.Size;
		}
	}
}
