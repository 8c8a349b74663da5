// Stand-in for ObsaDex.Win32.GDI32 (the progress window's call): P/Invoke declaration into gdi32.dll.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32
{
	public static partial class GDI32
	{
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteObject(IntPtr hObject);
	}
}
