/*
 * Creates the recording UI's windows; the HUD window alone is created without being returned, so
 * callers fetch it with GetHudWindow and release it with CleanupHudWindow.
 */
using CaptureDotNet.RecorderUI.HUD;
using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.RecorderUI.StepCaptureHUD;
using RecorderUI;

namespace CaptureDotNet.RecorderUI
{
    public interface IUIFactory
    {
        IRecordingWindow CreateRecordingWindow();
        IPauseNotification CreatePauseNotification();
        void CreateHudWindow(bool enableMasking = false);
        IHudWindow GetHudWindow();
        void CleanupHudWindow();
        IScreenDrawWindow CreateScreenDrawWindow();
        IStepCaptureHudWindow CreateStepCaptureHudWindow();
    }
}
