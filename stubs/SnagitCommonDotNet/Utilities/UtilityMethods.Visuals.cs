// Stand-in for SnagitCommonDotNet.Utilities.UtilityMethods (the recorder HUD's and preset animation's calls): placing a HUD beside a selection, a visual's DPI and a bitmap of a visual.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities
{
	public static partial class UtilityMethods
	{
		public struct DpiValues
		{
			public double DpiX;
			public double DpiY;
		}

		/// <summary>
		/// Where a control of the given size goes beside the selection (all in pixels), on the monitor holding most of
		/// the selection: below it, else right of it, else above, else left. When it fits in none of these places it goes
		/// inside the selection's bottom-right corner and minimizeControls says so. moveToAnotherMonitor centres it on
		/// another monitor instead, when there is one.
		/// </summary>
		public static Point GetIdealPosition(Rect selectRect, Size sizeOfControl, double padding, out bool minimizeControls, bool moveToAnotherMonitor = false)
		{
			minimizeControls = false;
			var sel = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
			var best = sel;
			double largestArea = 0;
			var screens = System.Windows.Forms.Screen.AllScreens;
			foreach (var screen in screens)
			{
				var wa = screen.WorkingArea;
				var rc = new Rect(wa.Left, wa.Top, wa.Width, wa.Height);
				var intersect = Rect.Intersect(rc, selectRect);
				if (!intersect.IsEmpty && intersect.Width * intersect.Height > largestArea)
				{
					largestArea = intersect.Width * intersect.Height;
					best = rc;
					sel = intersect;
				}
			}

			if (moveToAnotherMonitor)
			{
				foreach (var screen in screens)
				{
					var wa = screen.WorkingArea;
					var rc = new Rect(wa.Left, wa.Top, wa.Width, wa.Height);
					if (rc != best)
						return new Point(rc.Left + (rc.Width - sizeOfControl.Width) / 2, rc.Top + (rc.Height - sizeOfControl.Height) / 2);
				}
			}

			if (sel.Bottom + sizeOfControl.Height + padding < best.Bottom)
				return new Point(Math.Max(best.Left, Math.Min(sel.Right, best.Right) - sizeOfControl.Width), sel.Bottom + padding);
			if (sel.Right + sizeOfControl.Width + padding < best.Right)
				return new Point(sel.Right + padding, Math.Min(sel.Bottom, best.Bottom) - sizeOfControl.Height);
			if (sel.Top - sizeOfControl.Height - padding > best.Top)
				return new Point(Math.Max(best.Left, Math.Min(sel.Right, best.Right) - sizeOfControl.Width), sel.Top - sizeOfControl.Height - padding);
			if (sel.Left - sizeOfControl.Width - padding > best.Left)
				return new Point(sel.Left - sizeOfControl.Width - padding, Math.Min(sel.Bottom, best.Bottom) - sizeOfControl.Height);

			minimizeControls = true;
			return new Point(sel.Right - sizeOfControl.Width - padding, sel.Bottom - sizeOfControl.Height - padding);
		}

		/// <summary>The DPI the visual is shown at; the standard 96 when it is not on screen.</summary>
		public static DpiValues GetDpiOfVisual(this Visual visual)
		{
			var source = PresentationSource.FromVisual(visual);
			var m = source?.CompositionTarget?.TransformToDevice ?? Matrix.Identity;
			return new DpiValues { DpiX = StandardValues.StandardDpiX * m.M11, DpiY = StandardValues.StandardDpiY * m.M22 };
		}

		/// <summary>The element drawn into a bitmap at the given DPI.</summary>
		public static BitmapSource RenderVisualAsBitmap(this FrameworkElement element, double dpiX, double dpiY)
		{
			var bitmap = new RenderTargetBitmap(
				Math.Max(1, (int)Math.Ceiling(element.ActualWidth * dpiX / StandardValues.StandardDpiX)),
				Math.Max(1, (int)Math.Ceiling(element.ActualHeight * dpiY / StandardValues.StandardDpiY)),
				dpiX, dpiY, PixelFormats.Pbgra32);
			bitmap.Render(element);
			return bitmap;
		}
	}

	public static class StandardValues
	{
		public const double StandardDpiX = 96;
		public const double StandardDpiY = 96;
	}
}
