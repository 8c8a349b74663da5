using System.Collections.ObjectModel;
using CaptureDotNet.CaptureWindow;

namespace CaptureDotNet.Capture_UI
{
    /// <summary>
    /// The saved presets and the settings of each capture mode, with the one selected now.
    /// </summary>
    public interface ICaptureSettingsProvider
    {
        ObservableCollection<CaptureSettings> Presets { get; }

        CaptureSettings SelectedSettings { get; }

        CaptureSettings AllInOneCaptureSettings { get; }

        CaptureSettings ImageCaptureSettings { get; }

        CaptureSettings VideoCaptureSettings { get; }

        CaptureSettings OneClickCaptureSettings { get; }

        void SelectCaptureSettings(CaptureSettings settings);

        event System.EventHandler<CaptureSettingsChangedEventArgs> SelectedSettingsChanged;

        event System.EventHandler<CaptureSettingsChangedEventArgs> ImageSettingsChanged;
    }
}
