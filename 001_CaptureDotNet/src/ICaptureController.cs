using System.Windows;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.DataViewModel;
using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>
    /// The capture engine's side of the capture UI: the calls the panel, the capture window and the
    /// presets make into the engine.
    /// </summary>
    [GenerateInteropController]
    public interface ICaptureController
    {
        Rect GetJingPosition();
        void ForegroundWindows();
        void OneClickAnimationCompleted();
        string GetSettingsRegistryPath();
        bool CanRepositionCaptureWindow();
        bool IsRegistered();
        void ImportLegacyProfile(string fileName);
        string GetAppDataLocalDir();
        void SelectFixedRegion();
        string GetLastUsedFileType();
        string GetFileTypeDisplayName(FileType fileType);
        void ShowAutoNamingDialog(string presetId, ShareAutoNameSettings autoNameSettings);
        void SuppressHotkeys(bool suppress);
        /// <summary>A capture button was clicked: the engine captures with these settings.</summary>
        void Capture(CaptureSettings settings);
    }
}
