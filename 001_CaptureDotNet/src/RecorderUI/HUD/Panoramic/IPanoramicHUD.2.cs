using System;
using System.Windows;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    public interface IPanoramicHUD
    {
        void SetRecordingArea(Rect recordingArea);
        void ShowPanoramicHUD(bool disableVisualEffects);
        void ShowProgress(bool isIndeterminate, bool canCancel);
        void UpdateProgress(int percentComplete);
        void ClosePanoramicHUD();
        void UpdateScrollingPreview(IntPtr hbm, int bError);
    }
}
