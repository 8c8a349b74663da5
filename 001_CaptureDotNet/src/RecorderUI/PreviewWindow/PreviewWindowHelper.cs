namespace CaptureDotNet.RecorderUI.PreviewWindow
{
    using System.Windows;
    using System.Windows.Media;
    using CaptureDotNet.Utils;

    /// <summary>
    /// Helper class to standardize how preview windows are created
    /// </summary>
    public class PreviewWindowHelper:IPreviewWindowHelper
    {
        /// <summary>
        /// Method to create a preview window - Called by both camera and screen capture objects to allow a different aspect ratio and dpi depending on user preferences
        /// </summary>
        /// <param name="pipScale">Scale of the image to display as PiP, between 0 and 1</param>
        /// <param name="aspectRatio">The aspect ratio to set the window capture</param>
        /// <param name="allowTransparency">Determines if this window allows transparency</param>
        /// <param name="maskWindowOutOfRecordings">If true, mask out window in recordings using Windows display affinity.</param>
        /// <returns>The preview window</returns>
        public global::RecorderUI.CameraPreviewWindow CreatePreviewWindow(
            double pipScale, 
            Size aspectRatio, 
            bool allowTransparency,
            bool maskWindowOutOfRecordings)
        {
            var window = new global::RecorderUI.CameraPreviewWindow
            {
                AllowsTransparency = allowTransparency,
                AspectRatio = aspectRatio,
                PipScale = pipScale
            };

            if (allowTransparency)
            {
                // An alpha of 1 rather than 0 keeps a transparent window responsive to the mouse
                // over its whole area.
                window.Background = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0));
            }

            if (maskWindowOutOfRecordings)
            {
                // The display affinity needs a window handle, so it is applied on Loaded, when the
                // HwndSource exists.
                window.Loaded += Window_Loaded;
            }
            
            return window;
        }

        private void Window_Loaded (object sender, System.Windows.RoutedEventArgs e)
        {
            var window = sender as Window;

            if (window == null)
            {
                return;
            }

            // The handler removes itself, so the affinity is set only once per window even if
            // Loaded fires again.
            window.Loaded -= Window_Loaded;
            var localHandle = ((System.Windows.Interop.HwndSource)PresentationSource.FromVisual(window)).Handle;
            // With WDA_EXCLUDEFROMCAPTURE the window stays on screen but is left out of screen
            // captures, including this app's own recordings.
            NativeMethods.SetWindowDisplayAffinity(localHandle, NativeMethods.WDA_EXCLUDEFROMCAPTURE);
        }
    }
}
