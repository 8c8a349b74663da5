// Stand-in for ObsaDex.Win32.ExtendedWindowStylesHelper: sets a WPF window's extended window styles through user32.dll.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ObsaDex.Win32
{
	public static class ExtendedWindowStylesHelper
	{
		private const int GWL_EXSTYLE = -20;
		private const int GWL_HWNDPARENT = -8;
		private const int WS_EX_TOOLWINDOW = 0x00000080;
		private const int WS_EX_APPWINDOW = 0x00040000;
		private const int WS_EX_TOPMOST = 0x00000008;

		/// <summary>A tool window stays out of the taskbar and Alt+Tab.</summary>
		public static void SetToolWindow(Window window, bool toolWindow)
		{
			IntPtr hwnd = new WindowInteropHelper(window).Handle;
			int style = GetWindowLong(hwnd, GWL_EXSTYLE);
			style = toolWindow ? (style | WS_EX_TOOLWINDOW) & ~WS_EX_APPWINDOW : style & ~WS_EX_TOOLWINDOW;
			SetWindowLong(hwnd, GWL_EXSTYLE, style);
		}

		/// <summary>Makes the window's owner topmost (the window itself when it has none), so the window stays above others.</summary>
		public static void SetOwnerTopMost(Window window)
		{
			IntPtr hwnd = new WindowInteropHelper(window).Handle;
			IntPtr owner = GetWindowLongPtr(hwnd, GWL_HWNDPARENT);
			IntPtr target = owner == IntPtr.Zero ? hwnd : owner;
			if ((GetWindowLong(target, GWL_EXSTYLE) & WS_EX_TOPMOST) == 0)
				User32.SetWindowPos(target, SetWindowPosInsertAfter.TopMost, 0, 0, 0, 0, SetWindowPosFlags.NoMove | SetWindowPosFlags.NoSize | SetWindowPosFlags.NoActivate);
		}

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		private static IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex)
			=> IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : new IntPtr(GetWindowLong(hWnd, nIndex));

		[DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
		private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);
	}
}
