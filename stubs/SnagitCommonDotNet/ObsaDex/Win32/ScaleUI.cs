// Stand-in for ObsaDex.Win32.ScaleUI: converts between WPF points (1/96 inch) and screen pixels at the system DPI.
using System.Windows;
using MonitorAware.Models;

namespace ObsaDex.Win32
{
	public static partial class ScaleUI
	{
		/// <summary>Pixels per point on this system, e.g. 1.5 at 144 DPI.</summary>
		private static double PixelsPerPoint => DpiChecker.GetSystemDpi().X / 96.0;

		public static void ConvertPointsToPixels(ref Rect rect) => rect = Scale(rect, PixelsPerPoint);

		public static Rect ConvertPixelsToPoints(Rect rect) => Scale(rect, 1 / PixelsPerPoint);

		private static Rect Scale(Rect rect, double factor) =>
			rect.IsEmpty ? rect : new Rect(rect.X * factor, rect.Y * factor, rect.Width * factor, rect.Height * factor);
	}
}
