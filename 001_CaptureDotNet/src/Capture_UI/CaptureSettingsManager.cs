/*
 * Holds the capture settings for each capture mode and the currently selected one. The constructor
 * loads saved presets through IPresetSerializer and the webcam default through IRegistryConfig. It
 * fills any missing all-in-one, video, image or one-click slot with defaults, then selects the
 * slot matching the saved mode. Each slot setter and SelectedSettings raise their own event,
 * carrying old and new values, only when SetProperty returns true. SelectCaptureSettings later
 * routes a chosen settings object into a slot by its Id or CaptureMode and makes it the selection.
 */
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Presets;
using SnagitCommonDotNet.Registry;
using System.Collections.ObjectModel;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.Capture_UI;

public class CaptureSettingsManager : ViewModelBase, ICaptureSettingsProvider
{
    private readonly IPresetSerializer _presetSerializer;
    private readonly IRegistryConfig _registry;
    private bool _webcamOnByDefault;

    /// <summary>
    /// Reassigned in the constructor with the saved preset list, so this empty initial collection
    /// is replaced.
    /// </summary>
    public ObservableCollection<CaptureSettings> Presets { get; } =
        new ObservableCollection<CaptureSettings>();

    public bool WebcamOnByDefault
    {
        get => _webcamOnByDefault;
        private set => _webcamOnByDefault = value;
    }

    private CaptureSettings _selectedSettings;
    public CaptureSettings SelectedSettings
    {
        get => _selectedSettings;
        private set
        {
            // The old value is captured before SetProperty overwrites the field, so the event can
            // report both; the other slot setters follow the same pattern.
            var oldSettings = _selectedSettings;
            if (SetProperty(ref _selectedSettings, value))
            {
                SelectedSettingsChanged?.Invoke(this,
                    new CaptureSettingsChangedEventArgs(oldSettings, value));
            }
        }
    }

    private CaptureSettings _allInOneCaptureSettings;
    public CaptureSettings AllInOneCaptureSettings
    {
        get => _allInOneCaptureSettings;
        private set
        {
            var oldSettings = _allInOneCaptureSettings;
            if (SetProperty(ref _allInOneCaptureSettings, value))
            {
                AllInOneSettingsChanged?.Invoke(this,
                    new CaptureSettingsChangedEventArgs(oldSettings, value));
            }
        }
    }

    private CaptureSettings _imageCaptureSettings;
    public CaptureSettings ImageCaptureSettings
    {
        get => _imageCaptureSettings;
        private set
        {
            var oldSettings = _imageCaptureSettings;
            if (SetProperty(ref _imageCaptureSettings, value))
            {
                ImageSettingsChanged?.Invoke(this,
                    new CaptureSettingsChangedEventArgs(oldSettings, value));
            }
        }
    }

    private CaptureSettings _videoCaptureSettings;
    public CaptureSettings VideoCaptureSettings
    {
        get => _videoCaptureSettings;
        private set
        {
            var oldSettings = _videoCaptureSettings;
            if (SetProperty(ref _videoCaptureSettings, value))
            {
                VideoSettingsChanged?.Invoke(this,
                    new CaptureSettingsChangedEventArgs(oldSettings, value));
            }
        }
    }

    private CaptureSettings _oneClickCaptureSettings;
    public CaptureSettings OneClickCaptureSettings
    {
        get => _oneClickCaptureSettings;
        private set
        {
            var oldSettings = _oneClickCaptureSettings;
            if (SetProperty(ref _oneClickCaptureSettings, value))
            {
                OneClickSettingsChanged?.Invoke(this,
                    new CaptureSettingsChangedEventArgs(oldSettings, value));
            }
        }
    }

    public event System.EventHandler<CaptureSettingsChangedEventArgs> SelectedSettingsChanged;
    public event System.EventHandler<CaptureSettingsChangedEventArgs> AllInOneSettingsChanged;
    public event System.EventHandler<CaptureSettingsChangedEventArgs> ImageSettingsChanged;
    public event System.EventHandler<CaptureSettingsChangedEventArgs> VideoSettingsChanged;
    public event System.EventHandler<CaptureSettingsChangedEventArgs> OneClickSettingsChanged;

    /// <summary>
    /// Expects LoadPresets to return an object, because savedPresets.Presets is read without a null
    /// check.
    /// </summary>
    public CaptureSettingsManager(IPresetSerializer presetSerializer, IRegistryConfig registryConfig)
    {
        _registry = registryConfig;

        _presetSerializer = presetSerializer;

        SavedPresets savedPresets = presetSerializer.LoadPresets();

        // Read before the defaults below, which copy it into EnableWebcam and StartWebcam.
        WebcamOnByDefault = _registry.GetValue(BoolItem.RegCaptureWebcamOn);

        Presets = new ObservableCollection<CaptureSettings>(savedPresets.Presets);

        // Each missing slot gets a new CaptureSettings with mode-specific defaults; a saved slot
        // is used as loaded.
        CaptureSettings allinone = savedPresets?.AllInOne;

        if (allinone == null)
        {
            allinone = new CaptureSettings();
            allinone.CaptureMode = CaptureMode.CaptureModeAllInOne;
            allinone.CaptureCursor = true;
            allinone.AutoGenerateName = true;
            allinone.EnableWebcam = WebcamOnByDefault;
            allinone.StartWebcam = WebcamOnByDefault;
            allinone.CursorHighlightEnabled = true;
            allinone.ClickAnimationEnabled = true;
        }

        AllInOneCaptureSettings = allinone;
        // The fixed Id tags this object as the all-in-one slot, and SelectCaptureSettings checks
        // for it. It is set after assignment on the stored instance, so a loaded slot is retagged
        // too.
        AllInOneCaptureSettings.Id = "{AllInOne}";

        CaptureSettings video = savedPresets?.Video;
        if (video == null)
        {
            video = new CaptureSettings();
            video.CaptureMode = CaptureMode.CaptureModeVideo;
            video.CaptureCursor = true;
            video.AutoGenerateName = true;
            video.EnableWebcam = WebcamOnByDefault;
            video.StartWebcam = WebcamOnByDefault;
        }

        VideoCaptureSettings = video;

        CaptureSettings image = savedPresets?.Image;
        if (image == null)
        {
            image = new CaptureSettings();
            image.CaptureMode = CaptureMode.CaptureModeImage;
            image.CaptureCursor = false;
            image.AutoGenerateName = true;
        }

        ImageCaptureSettings = image;

        CaptureSettings oneclick = savedPresets?.OneClick;
        if (oneclick == null)
        {
            oneclick = new CaptureSettings();
            oneclick.CaptureMode = CaptureMode.CaptureModeAllInOne;
            oneclick.CaptureCursor = true;
            oneclick.AutoGenerateName = false;
            oneclick.EnableWebcam = WebcamOnByDefault;
            oneclick.StartWebcam = WebcamOnByDefault;
        }

        OneClickCaptureSettings = oneclick;
        OneClickCaptureSettings.Id = "{OneClickCapture}";

        // A missing presets object or mode falls back to all-in-one, as does any mode without a
        // case below.
        var lastMode = savedPresets?.SelectedMode ?? CaptureMode.CaptureModeAllInOne;

        switch (lastMode)
        {
            case CaptureMode.CaptureModeAllInOne:
                SelectedSettings = AllInOneCaptureSettings;
                break;

            case CaptureMode.CaptureModeImage:
                SelectedSettings = ImageCaptureSettings;
                break;

            case CaptureMode.CaptureModeVideo:
                SelectedSettings = VideoCaptureSettings;
                break;

            default:
                SelectedSettings = AllInOneCaptureSettings;
                break;
        }

        AllInOneCaptureSettings.GenerateName();
        ImageCaptureSettings.GenerateName();
        VideoCaptureSettings.GenerateName();
    }

    /// <summary>
    /// A null argument throws at the Id check. The slot setter always runs before SelectedSettings,
    /// so a slot change event fires before SelectedSettingsChanged.
    /// </summary>
    public void SelectCaptureSettings(CaptureSettings settings)
    {
        // The all-in-one settings keep their slot in whatever mode they capture.
        if (settings.Id == "{AllInOne}")
        {
            AllInOneCaptureSettings = settings;
            SelectedSettings = settings;
            return;
        }

        // Other settings replace the slot for their mode; a mode without a case changes only the
        // selection.
        switch (settings.CaptureMode)
        {
            case CaptureMode.CaptureModeAllInOne:
                AllInOneCaptureSettings = settings;
                // Tagging here means a later selection of this object takes the Id branch above,
                // even if its mode has changed.
                AllInOneCaptureSettings.Id = "{AllInOne}";
                break;

            case CaptureMode.CaptureModeImage:
                ImageCaptureSettings = settings;
                break;

            case CaptureMode.CaptureModeVideo:
                VideoCaptureSettings = settings;
                break;
        }

        SelectedSettings = settings;
    }
}
