/*
 * Declares Win32 imports from user32, gdi32, shell32 and kernel32 for thread input attachment,
 * window styles, low-level mouse hooks, display affinity, window regions and handle cleanup, along
 * with the constants those calls take.
 */
using System;
using System.Runtime.InteropServices;
using ObsaDex.Win32;

namespace CaptureDotNet.Utils
{
	class NativeMethods
	{
		/// <summary>
		/// Callback signature for the low-level mouse hook passed to SetWindowsHookEx. The delegate
		/// instance must stay referenced while the hook is installed, or the garbage collector may
		/// collect it.
		/// </summary>
		public delegate IntPtr LowLevelMouseProc(int nCode, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Affinity values for SetWindowDisplayAffinity: one excludes the window from screen
		/// capture, the other restores normal display.
		/// </summary>
		public static uint WDA_EXCLUDEFROMCAPTURE = 0x00000011;
		public static uint WDA_NONE = 0x00000000;

		/// <summary>
		/// See https://docs.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-attachthreadinput
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

		/// <summary>
		/// Use with GWL_EXSTYLE to read the extended style. OR in WS_EX_TRANSPARENT and write the
		/// result back with SetWindowLong so that mouse input passes through the window.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int GetWindowLong(IntPtr hwnd, int index);

		public const int WS_EX_TRANSPARENT = 0x00000020;
		public const int GWL_EXSTYLE = (-20);

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

		/// <summary>
		/// Sends an app bar message; APPBARDATA is passed by reference so the call can fill it in.
		/// </summary>
		[DllImport("shell32.dll")]
		internal static extern IntPtr SHAppBarMessage(int msg, ref APPBARDATA data);

		/// <summary>
		/// SetLastError is set so that Marshal.GetLastWin32Error gives the failure reason when the
		/// returned handle is zero.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr SetWindowsHookEx(int idHook,LowLevelMouseProc lpfn, IntPtr hMod, uint dwThreadId);

		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool UnhookWindowsHookEx(IntPtr hhk);

		/// <summary>
		/// See https://docs.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-callnexthookex
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr GetModuleHandle(string lpModuleName);

		[DllImport("user32")]
		public static extern bool SetWindowDisplayAffinity(IntPtr hwnd, uint affinity);

		/// <summary>
		/// Once SetWindowRgn succeeds, the system owns the region, so it must not also be freed
		/// with DeleteObject.
		/// </summary>
		[DllImport("user32")]
		public static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);
		
		[DllImport("gdi32")]
		public static extern IntPtr CreateRoundRectRgn(int x1, int y1, int x2, int y2, int cx, int cy);

		/// <summary>
		/// Frees GDI objects such as regions that were created but never handed to a window.
		/// </summary>
		[DllImport("gdi32")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("user32")]
		public static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// Each double is cast to int, which truncates toward zero, so 10.9 becomes 10 and -0.5
		/// becomes 0.
		/// </summary>
		public static IntPtr CreateRoundRectRgn(double x1, double y1, double x2, double y2, double cx, double cy)
		{
			return CreateRoundRectRgn((int) x1, (int) y1, (int) x2, (int) y2, (int) cx, (int) cy);
		}
	}
}
