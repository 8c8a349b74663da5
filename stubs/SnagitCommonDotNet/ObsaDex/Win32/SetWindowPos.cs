// Stand-in for ObsaDex.Win32's SetWindowPos declaration and its z-order and flag values (user32.dll).
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
	public static partial class User32
	{
		public static bool SetWindowPos(IntPtr hWnd, SetWindowPosInsertAfter hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags)
			=> SetWindowPosNative(hWnd, new IntPtr((int)hWndInsertAfter), x, y, cx, cy, uFlags);

		[DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool SetWindowPosNative(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);
	}

	/// <summary>The hWndInsertAfter handle values.</summary>
	public enum SetWindowPosInsertAfter
	{
		HwndTop = 0,
		Top = 0,
		TopMost = -1
	}

	[Flags]
	public enum SetWindowPosFlags : uint
	{
		NoSize = 0x0001,
		NoMove = 0x0002,
		NoActivate = 0x0010,
		ShowWindow = 0x0040,
		NOSIZE = NoSize,
		NOACTIVATE = NoActivate
	}
}
