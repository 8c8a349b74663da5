/*
 * Captures the whole virtual desktop as a GDI bitmap or a WPF bitmap. The virtual-screen bounds
 * are converted from points to pixels, then the screen is copied into a new DIB section whose
 * handle the public methods convert and then delete.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using PixelFormat = System.Windows.Media.PixelFormat;
using SnagitCommonDotNet.Utilities;
using ObsaDex.Win32Interop;

namespace CaptureDotNet.Utils
{
    public class ScreenCapturing : IScreenCapturing
    {
        /// <summary>
        /// Capture Desktop image in WPF format.
        /// </summary>
        /// <returns>BitmapSource.</returns>
        public BitmapSource GetDesktopBitmapSource()
        {
            var r = GetDesktopRect();

            var fromEmpty = new Int32Rect(0, 0, r.Width, r.Height);
            var hBitmap = CaptureArea(r);
            // The source rectangle covers the full captured size, so the whole bitmap is taken.
            var source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, fromEmpty, BitmapSizeOptions.FromEmptyOptions());
            // The conversion to Rgb24 drops the fourth byte of each 32-bit pixel.
            var convertedSource = new FormatConvertedBitmap(source, PixelFormats.Rgb24, null, 1.0);
            // The DIB handle is deleted only after the WPF source has been built from it.
            GDI32.DeleteObject(hBitmap);
            
            return convertedSource;
        }
        
        public Bitmap GetDesktopBitmap()
        {
            var rect = GetDesktopRect();

            var hBitmap = CaptureArea(rect);
            Bitmap image = System.Drawing.Image.FromHbitmap(hBitmap);
            GDI32.DeleteObject(hBitmap);

            return image;
        }

        private Rectangle GetDesktopRect()
        {
            // Virtual-screen bounds come in points and are scaled to pixels; the int casts
            // truncate fractions, and left or top can be negative when a monitor sits left of or
            // above the primary one.
            int left = (int)SnagitCommonDotNet.Utilities.ScaleUI.ConvertPointToPixelX(SystemParameters.VirtualScreenLeft);
            int top = (int)SnagitCommonDotNet.Utilities.ScaleUI.ConvertPointToPixelY(SystemParameters.VirtualScreenTop);
            int width = (int)SnagitCommonDotNet.Utilities.ScaleUI.ConvertPointToPixelX(SystemParameters.VirtualScreenWidth);
            int height = (int)SnagitCommonDotNet.Utilities.ScaleUI.ConvertPointToPixelY(SystemParameters.VirtualScreenHeight);
            return new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Take a image capture, borrowed code from TlLib.
        /// </summary>
        /// <param name="captureRect"></param>
        /// <returns>int reference to the (DIB) section that contains the capture of the screen</returns>
        private IntPtr CaptureArea(Rectangle captureRect)
        {
            var width = captureRect.Width;
            var height = captureRect.Height;

            var hScreenDc = User32.GetDC(IntPtr.Zero);
            var hMemDc = GDI32.CreateCompatibleDC(hScreenDc);
            var bitmapInfo = new GDI32.BITMAPINFO();
            // 40 is the size of a BITMAPINFOHEADER. A negative height makes the DIB top-down, so
            // row 0 is the top of the screen.
            bitmapInfo.biSize = 40;
            bitmapInfo.biWidth = width;
            bitmapInfo.biHeight = -height;
            bitmapInfo.biPlanes = 1;
            bitmapInfo.biBitCount = 32;
            bitmapInfo.biCompression = 0; //BI_RGB
            IntPtr videoMemoryPointer = IntPtr.Zero;
            var hBitmap = GDI32.CreateDIBSection(
                    hScreenDc, ref bitmapInfo, GDI32.BMIColorFormat.RGB, ref videoMemoryPointer, IntPtr.Zero, 0);
            // The previous bitmap is put back before the memory DC is deleted, so the DIB is no
            // longer selected and stays usable. The returned handle then belongs to the caller,
            // who must delete it.
            var hPrevCaptureBitmap = GDI32.SelectObject(hMemDc, hBitmap);
            // Copies from the virtual-screen origin in screen coordinates; CAPTUREBLT includes
            // layered windows in the copy.
            var bitBltResult = GDI32.BitBlt(hMemDc, 0, 0, width, height, hScreenDc,
                    captureRect.Left, captureRect.Top, GDI32.RasterOp.SRCCOPY | GDI32.RasterOp.CAPTUREBLT);
            User32.ReleaseDC(IntPtr.Zero, hScreenDc);
            GDI32.SelectObject(hMemDc, hPrevCaptureBitmap);
            GDI32.DeleteDC(hMemDc);

            return hBitmap;
        }
    }
}
