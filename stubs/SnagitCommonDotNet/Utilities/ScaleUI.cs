// Stand-in for SnagitCommonDotNet.Utilities.ScaleUI (the recorder HUDs' and desktop capture's calls): converts between WPF points and screen pixels at the DPI set by ScaleUISetup, else the system DPI.
using System.Windows;
using System.Windows.Media;
using MonitorAware.Models;

namespace SnagitCommonDotNet.Utilities
{
	public static partial class ScaleUI
	{
		private static double? _scaleX, _scaleY;

		/// <summary>Pixels per point horizontally, e.g. 1.5 at 144 DPI.</summary>
		private static double ScaleX => _scaleX ?? (_scaleX = DpiChecker.GetSystemDpi().X / StandardValues.StandardDpiX).Value;

		private static double ScaleY => _scaleY ?? (_scaleY = DpiChecker.GetSystemDpi().Y / StandardValues.StandardDpiY).Value;

		/// <summary>Sets the DPI that every later conversion uses.</summary>
		public static void ScaleUISetup(int dpiX, int dpiY)
		{
			_scaleX = dpiX / StandardValues.StandardDpiX;
			_scaleY = dpiY / StandardValues.StandardDpiY;
		}

		public static double UpScaleX(double x) => x * ScaleX;

		public static double UpScaleY(double y) => y * ScaleY;

		public static double ConvertPointToPixelX(double x) => UpScaleX(x);

		public static double ConvertPointToPixelY(double y) => UpScaleY(y);

		public static Size UpScaleSize(Size size) => new Size(size.Width * ScaleX, size.Height * ScaleY);

		public static Size ConvertPointsToPixels(Size size) => UpScaleSize(size);

		public static void TranslateUpScaleRect(ref Rect rect)
		{
			if (!rect.IsEmpty)
				rect = new Rect(rect.X * ScaleX, rect.Y * ScaleY, rect.Width * ScaleX, rect.Height * ScaleY);
		}

		public static void ConvertPointsToPixels(ref Rect rect) => TranslateUpScaleRect(ref rect);

		public static Rect TranslateDownScaleRectangle(Rect rect) =>
			rect.IsEmpty ? rect : new Rect(rect.X / ScaleX, rect.Y / ScaleY, rect.Width / ScaleX, rect.Height / ScaleY);

		public static void DownScalePoint(ref Point point) => point = new Point(point.X / ScaleX, point.Y / ScaleY);

		public static void ConvertPixelsToPoints(ref Point point) => DownScalePoint(ref point);

		/// <summary>Scales pixel content down to points.</summary>
		public static Transform DownScaleTransform => new ScaleTransform(1 / ScaleX, 1 / ScaleY);
	}
}
