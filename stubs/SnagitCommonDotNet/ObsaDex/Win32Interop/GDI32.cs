// Stand-in for ObsaDex.Win32Interop.GDI32 (the desktop capture and the older recorder windows' calls): P/Invoke declarations into gdi32.dll.
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Win32Interop
{
	public static partial class GDI32
	{
		/// <summary>The colour table usage of CreateDIBSection; both names are used.</summary>
		public enum BMIColorFormat : uint
		{
			RGB = 0,
			DIB_RGB_COLORS = 0
		}

		[Flags]
		public enum RasterOp : uint
		{
			SRCCOPY = 0x00CC0020,
			SOURCE_COPY = 0x00CC0020,
			CAPTUREBLT = 0x40000000
		}

		public enum DeviceCap
		{
			LOGPIXELSY = 90
		}

		public enum CombineRgnStyles
		{
			RGN_XOR = 3
		}

		/// <summary>A BITMAPINFOHEADER (40 bytes) followed by one colour table entry.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct BITMAPINFO
		{
			public int biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public int biCompression;
			public int biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public int biClrUsed;
			public int biClrImportant;
			public uint bmiColors;
		}

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, BMIColorFormat iUsage, ref IntPtr ppvBits, IntPtr hSection, uint dwOffset);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool BitBlt(IntPtr hdc, int x, int y, int cx, int cy, IntPtr hdcSrc, int x1, int y1, RasterOp rop);

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DeleteObject(IntPtr ho);

		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc, DeviceCap index);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateRectRgn(int x1, int y1, int x2, int y2);

		[DllImport("gdi32.dll")]
		public static extern int CombineRgn(IntPtr hrgnDst, IntPtr hrgnSrc1, IntPtr hrgnSrc2, CombineRgnStyles iMode);
	}
}
