// Stand-in for the WPFCommonControls.ExtensionMethods window helpers: moving a window in screen pixels.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace WPFCommonControls.ExtensionMethods
{
	public static partial class WindowExtensions
	{
		private const uint SWP_NOSIZE = 0x0001, SWP_NOZORDER = 0x0004, SWP_NOACTIVATE = 0x0010;

		/// <summary>Moves and sizes the window to a rectangle in screen pixels.</summary>
		public static void MoveWindow(this Window window, double left, double top, double width, double height)
		{
			SetWindowPos(new WindowInteropHelper(window).EnsureHandle(), IntPtr.Zero, (int)left, (int)top, (int)width, (int)height, SWP_NOZORDER | SWP_NOACTIVATE);
		}

		/// <summary>Moves the window to a position in screen pixels, keeping its size.</summary>
		public static void MoveWindow(this Window window, double left, double top)
		{
			SetWindowPos(new WindowInteropHelper(window).EnsureHandle(), IntPtr.Zero, (int)left, (int)top, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);
		}

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
	}
}
