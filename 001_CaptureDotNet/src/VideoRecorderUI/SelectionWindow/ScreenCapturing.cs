/*
 * Captures screen pixels through GDI and returns them as a WPF image. CaptureDesktop turns the
 * virtual-screen bounds, which span all monitors, into a device rectangle and passes it to
 * CaptureArea. CaptureArea copies that rectangle from the screen DC into a 32-bit top-down DIB
 * section held in a memory DC, wraps the bitmap as a BitmapSource, converts it to 24-bit RGB, then
 * releases the GDI objects it created.
 */
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Interop;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow 
{
    public interface IScreenCapturing
    {
        BitmapSource CaptureDesktop();
    }

    public class ScreenCapturing : IScreenCapturing
    {
        public BitmapSource CaptureDesktop()
        {
            // The WPF bounds go through ScaleUI before truncation to int; left and top can be
            // negative when a monitor sits left of or above the primary one, and BitBlt takes them
            // as source coordinates.
            System.Drawing.Rectangle captureRect = new System.Drawing.Rectangle(
                (int)ScaleUI.UpScaleX(System.Windows.SystemParameters.VirtualScreenLeft),
                (int)ScaleUI.UpScaleY(System.Windows.SystemParameters.VirtualScreenTop),
                (int)ScaleUI.UpScaleX(System.Windows.SystemParameters.VirtualScreenWidth),
                (int)ScaleUI.UpScaleY(System.Windows.SystemParameters.VirtualScreenHeight));

            return CaptureArea(captureRect);
        }

        public BitmapSource CaptureArea(System.Drawing.Rectangle captureRect)
        {
            int width = captureRect.Width;
            int height = captureRect.Height;
            // GetDC with a null window handle returns a DC for the entire screen, which must be
            // returned with ReleaseDC rather than DeleteDC.
            IntPtr hdcDesktop = ObsaDex.Win32Interop.User32.GetDC(IntPtr.Zero);
            IntPtr hdcMem = ObsaDex.Win32Interop.GDI32.CreateCompatibleDC(hdcDesktop);

            ObsaDex.Win32Interop.GDI32.BITMAPINFO bmi = new ObsaDex.Win32Interop.GDI32.BITMAPINFO();

            bmi.biSize = 40; // Win32.CGDI32.BITMAPINFO length
            bmi.biWidth = width;
            bmi.biHeight = -height; // negative height so buffer is stored top-down
            bmi.biPlanes = 1; // Must be 1
            bmi.biBitCount = 32;
            bmi.biCompression = 0; // BI_RGB (uncompressed)
            IntPtr baseAddress = IntPtr.Zero;

            IntPtr hbmp = ObsaDex.Win32Interop.GDI32.CreateDIBSection(hdcDesktop, ref bmi, ObsaDex.Win32Interop.GDI32.BMIColorFormat.DIB_RGB_COLORS, ref baseAddress, IntPtr.Zero, 0);
            IntPtr hbmpOld = ObsaDex.Win32Interop.GDI32.SelectObject(hdcMem, hbmp);

            // CAPTUREBLT makes the copy include layered windows drawn over the area.
            ObsaDex.Win32Interop.GDI32.BitBlt(
                hdcMem,
                0, 0,
                width, height,
                hdcDesktop,
                captureRect.Left, captureRect.Top,
                ObsaDex.Win32Interop.GDI32.RasterOp.SOURCE_COPY | ObsaDex.Win32Interop.GDI32.RasterOp.CAPTUREBLT);

            Int32Rect rect = new Int32Rect(0, 0, width, height);
            var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hbmp,
                IntPtr.Zero,
                rect,
                BitmapSizeOptions.FromEmptyOptions());

            // Rgb24 drops the fourth byte of each 32-bit pixel.
            var converted = new FormatConvertedBitmap(bitmapSource, PixelFormats.Rgb24, null, 1.0);

            ObsaDex.Win32Interop.User32.ReleaseDC(IntPtr.Zero, hdcDesktop);
            // The previous bitmap is selected back first because GDI will not delete a bitmap
            // still selected into a DC.
            ObsaDex.Win32Interop.GDI32.SelectObject(hdcMem, hbmpOld);
            ObsaDex.Win32Interop.GDI32.DeleteObject(hbmp);
            ObsaDex.Win32Interop.GDI32.DeleteDC(hdcMem);
            return converted;
        }
    }
}
