using System.Drawing;
using System.Windows.Media.Imaging;

namespace CaptureDotNet.Utils
{
    /// <summary>
    /// Captures images of the whole virtual desktop.
    /// </summary>
    public interface IScreenCapturing
    {
        /// <summary>
        /// Both results cover the whole virtual desktop, not a single monitor.
        /// </summary>
        BitmapSource GetDesktopBitmapSource();

        Bitmap GetDesktopBitmap();
    }
}
