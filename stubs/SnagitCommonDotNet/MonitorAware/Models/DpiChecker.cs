// Stand-in for the sibling MonitorAware library's DpiChecker: the system DPI, a monitor's DPI and a visual's DPI (X and Y dots per inch).
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace MonitorAware.Models
{
	public static class DpiChecker
	{
		private const int LOGPIXELSX = 88;
		private const int LOGPIXELSY = 90;
		private const uint MONITOR_DEFAULTTONEAREST = 2;
		private const int MDT_EFFECTIVE_DPI = 0;

		public static Point GetSystemDpi()
		{
			var hdc = GetDC(IntPtr.Zero);
			try
			{
				return new Point(GetDeviceCaps(hdc, LOGPIXELSX), GetDeviceCaps(hdc, LOGPIXELSY));
			}
			finally
			{
				ReleaseDC(IntPtr.Zero, hdc);
			}
		}

		/// <summary>The effective DPI of the monitor nearest to a rectangle in pixels; the system DPI where per-monitor DPI is not available.</summary>
		public static Point GetDpiFromRect(Rect pixelsRect)
		{
			var rect = new RECT { Left = (int)pixelsRect.Left, Top = (int)pixelsRect.Top, Right = (int)pixelsRect.Right, Bottom = (int)pixelsRect.Bottom };
			var monitor = MonitorFromRect(ref rect, MONITOR_DEFAULTTONEAREST);
			try
			{
				if (GetDpiForMonitor(monitor, MDT_EFFECTIVE_DPI, out var x, out var y) == 0)
					return new Point(x, y);
			}
			catch (DllNotFoundException) { }
			catch (EntryPointNotFoundException) { }
			return GetSystemDpi();
		}

		public static Point GetDpiFromVisual(Visual visual)
		{
			var dpi = VisualTreeHelper.GetDpi(visual);
			return new Point(dpi.PixelsPerInchX, dpi.PixelsPerInchY);
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT { public int Left, Top, Right, Bottom; }

		[DllImport("user32.dll")] private static extern IntPtr GetDC(IntPtr hwnd);
		[DllImport("user32.dll")] private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
		[DllImport("gdi32.dll")] private static extern int GetDeviceCaps(IntPtr hdc, int index);
		[DllImport("user32.dll")] private static extern IntPtr MonitorFromRect(ref RECT rect, uint flags);
		[DllImport("shcore.dll")] private static extern int GetDpiForMonitor(IntPtr monitor, int dpiType, out uint dpiX, out uint dpiY);
	}
}
