// Stand-in for ObsaDex.Win32Interop.User32 (the older recorder windows' calls): P/Invoke declarations into user32.dll.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32Interop
{
	public static partial class User32
	{
		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		/// <summary>On success the system owns the region.</summary>
		[DllImport("user32.dll")]
		public static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);
	}
}
