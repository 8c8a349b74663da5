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
		/// Where a control of the given size goes beside the selection (all in pixels): below it, else right of it, else
		/// above, else left, on the monitor holding most of the selection, or on another monitor when asked to.
		/// When the control fits in none of these places it goes inside the selection's bottom-right corner and
		/// minimizeControls says so.
		/// </summary>
		public static Point GetIdealPosition(Rect selectRect, Size sizeOfControl, double padding, out bool minimizeControls, bool moveToAnotherMonitor = false)
		{
			minimizeControls = false;
			Rect best = Rect.Empty, other = Rect.Empty;
			double largestArea = -1;
			foreach (var screen in System.Windows.Forms.Screen.AllScreens)
			{
				var wa = screen.WorkingArea;
				var rc = new Rect(wa.Left, wa.Top, wa.Width, wa.Height);
				var intersect = Rect.Intersect(rc, selectRect);
				double area = intersect.IsEmpty ? 0 : intersect.Width * intersect.Height;
				if (area > largestArea)
				{
					if (!best.IsEmpty) other = best;
					largestArea = area;
					best = rc;
				}
				else if (other.IsEmpty)
				{
					other = rc;
				}
			}

			if (moveToAnotherMonitor && !other.IsEmpty)
				return new Point(other.Left + (other.Width - sizeOfControl.Width) / 2, other.Top + (other.Height - sizeOfControl.Height) / 2);

			var sel = Rect.Intersect(selectRect, best);
			if (sel.IsEmpty) sel = selectRect;
			double x = Math.Max(best.Left, Math.Min(sel.Right, best.Right) - sizeOfControl.Width);
			double y = Math.Max(best.Top, Math.Min(sel.Bottom, best.Bottom) - sizeOfControl.Height);
			if (sel.Bottom + padding + sizeOfControl.Height <= best.Bottom)
				return new Point(x, sel.Bottom + padding);
			if (sel.Right + padding + sizeOfControl.Width <= best.Right)
				return new Point(sel.Right + padding, y);
			if (sel.Top - padding - sizeOfControl.Height >= best.Top)
				return new Point(x, sel.Top - padding - sizeOfControl.Height);
			if (sel.Left - padding - sizeOfControl.Width >= best.Left)
				return new Point(sel.Left - padding - sizeOfControl.Width, y);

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
