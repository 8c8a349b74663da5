using CodeGeneration;
using System;
using System.Windows;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    /// <summary>
    /// Overlay shown during scrolling capture; marked for interop generation.
    /// </summary>
    [GenerateInteropInterface]
    public partial interface IPanoramicHUD
    {
        /// <summary>
        /// Graph the scrolling recording region
        /// </summary>
        void SetRecordingArea(Rect recordingArea);

        /// <summary>
        /// Show scrolling capture HUD
        /// </summary>
        void ShowPanoramicHUD(bool disableVisualEffects, bool manualStart);

        /// <summary>
        /// Update the progress bar percent
        /// </summary>
        void UpdateProgress(int percentComplete);

        /// <summary>
        /// Close the scrolling capture HUD
        /// </summary>
        void ClosePanoramicHUD();

        /// <summary>
        /// Takes the preview image as a native bitmap handle and an int error flag, so the
        /// signature must match across interop.
        /// </summary>
        void UpdateScrollingPreview(
            nint hbm,
            int bError,
            bool scrollDetected);
    }

    public partial interface IPanoramicHUD
    {
        void ShowPanoramicHUD(bool disableVisualEffects);
        void ShowProgress(bool isIndeterminate, bool canCancel);
        void UpdateScrollingPreview(IntPtr hbm, int bError);
    }

}
