// Stand-in for ObsaDex.Win32.APPBARDATA: the shell's app bar message block (SHAppBarMessage).
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct APPBARDATA
	{
		public uint cbSize;
		public IntPtr hWnd;
		public uint uCallbackMessage;
		/// <summary>The screen edge: 0 left, 1 top, 2 right, 3 bottom.</summary>
		public uint uEdge;
		public RECT rc;
		public IntPtr lParam;
	}
}
