// Stand-in for SnagitCommonDotNet.Utilities.PreventSystemCommandsHelper: keeps a window's system menu and Alt+F4 from acting.
using System;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
	public static class PreventSystemCommandsHelper
	{
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_CLOSE = 0xF060, SC_KEYMENU = 0xF100, SC_MOUSEMENU = 0xF090;

		/// <summary>Swallows the close, key-menu and mouse-menu system commands sent to the window.</summary>
		public static void PreventSystemMenuAndAltF4Closing(Window window)
		{
			var source = HwndSource.FromHwnd(new WindowInteropHelper(window).EnsureHandle());
			source?.AddHook(Hook);
		}

		private static IntPtr Hook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (msg == WM_SYSCOMMAND)
			{
				int command = wParam.ToInt32() & 0xFFF0;
				if (command == SC_CLOSE || command == SC_KEYMENU || command == SC_MOUSEMENU)
					handled = true;
			}
			return IntPtr.Zero;
		}
	}
}
