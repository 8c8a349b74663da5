using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.Presets;
using SnagitCommonDotNet.EffectVms;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// The capture window's view model: one instance (a container singleton), reachable from the
    /// settings objects through Instance().
    /// </summary>
    public class CaptureViewModel : ViewModelBase, IEffectPreviewer
    {
        private static CaptureViewModel _instance;

        private readonly ICaptureSettingsProvider _captureSettingsProvider;
        private readonly ICaptureWindow _captureWindow;
        private readonly HashSet<string> _toggledPresetIds = new HashSet<string>();
        private bool _isRegistered;
        private bool _isVirtualEnvironment;
        private bool _enableCamera = true;
        private bool _isOneClickEnabled;
        private CaptureSettings _temporaryPreset;

        public CaptureViewModel(ICaptureController captureController, ICaptureSettingsProvider captureSettingsProvider,
            ICaptureWindow captureWindow, IPresetSerializer presetSerializer)
        {
            CaptureController = captureController;
            _captureSettingsProvider = captureSettingsProvider;
            _captureSettingsProvider.SelectedSettingsChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(SelectedSettings));
                OnPropertyChanged(nameof(SelectedModeIndex));
            };
            _captureSettingsProvider.ImageSettingsChanged += (s, e) => OnPropertyChanged(nameof(ImageCaptureSettings));
            _captureWindow = captureWindow;
            SavePresetsCommand = new RelayCommand(() => presetSerializer.SavePresets(_captureSettingsProvider));
            // The file-format options dialog is the engine's, and ICaptureController has no call
            // that opens it, so the menu's options button stays disabled.
            ShowFileFormatOptionsCommand = new RelayCommand(() => { }, () => false);
            _captureWindow.DataContext = this;
            _instance = this;
        }

        public static CaptureViewModel Instance()
        {
            return _instance;
        }

        public ICaptureController CaptureController { get; }

        public ObservableCollection<CaptureSettings> Presets => _captureSettingsProvider.Presets;

        public CaptureSettings SelectedSettings => _captureSettingsProvider.SelectedSettings;

        public CaptureSettings ImageCaptureSettings => _captureSettingsProvider.ImageCaptureSettings;

        /// <summary>
        /// The capture window's tab, in CaptureMode's order: choosing one selects that mode's
        /// settings, and the selected settings choose the tab.
        /// </summary>
        public int SelectedModeIndex
        {
            get => System.Array.IndexOf(ModeSettings, SelectedSettings);
            set => _captureSettingsProvider.SelectCaptureSettings(ModeSettings[value]);
        }

        private CaptureSettings[] ModeSettings => new[]
        {
            _captureSettingsProvider.AllInOneCaptureSettings, _captureSettingsProvider.ImageCaptureSettings, _captureSettingsProvider.VideoCaptureSettings
        };

        /// <summary>
        /// A preset used for one capture only; while set, it wins over the stored preset with the
        /// same Id and over the selected settings.
        /// </summary>
        public CaptureSettings TemporaryPreset
        {
            get => _temporaryPreset;
            set => SetProperty(ref _temporaryPreset, value);
        }

        public ICommand SavePresetsCommand { get; }

        public ICommand ShowFileFormatOptionsCommand { get; }

        public bool IsRegistered
        {
            get => _isRegistered;
            set => SetProperty(ref _isRegistered, value);
        }

        public bool IsVirtualEnvironment
        {
            get => _isVirtualEnvironment;
            set => SetProperty(ref _isVirtualEnvironment, value);
        }

        public bool IsOneClickEnabled
        {
            get => _isOneClickEnabled;
            set => SetProperty(ref _isOneClickEnabled, value);
        }

        /// <summary>
        /// Turning the camera off clears the selected settings' start-webcam flag, so no capture
        /// asks for a camera that is not allowed.
        /// </summary>
        public bool EnableCamera
        {
            get => _enableCamera;
            set
            {
                if (SetProperty(ref _enableCamera, value) && !value && SelectedSettings != null)
                {
                    SelectedSettings.StartWebcam = false;
                }
            }
        }

        public bool IsPresetToggled(CaptureSettings settings)
        {
            return settings != null && _toggledPresetIds.Contains(settings.Id);
        }

        public void SetPresetToggled(CaptureSettings settings, bool isToggled)
        {
            if (settings == null)
                return;
            bool changed = isToggled ? _toggledPresetIds.Add(settings.Id) : _toggledPresetIds.Remove(settings.Id);
            if (changed)
                OnPropertyChanged(nameof(Presets));
        }

        /// <summary>
        /// The engine captures with the selected settings when the global hotkey is pressed; a
        /// temporary preset left from a one-off capture must not take their place.
        /// </summary>
        public void OnGlobalCaptureHotkey()
        {
            TemporaryPreset = null;
        }

        public void Show(bool showActivated)
        {
            _captureWindow.Show(showActivated);
        }

        /// <summary>
        /// Closes the windows that the capture window owns (the dialogs opened over it).
        /// </summary>
        public void CloseUpdaterWindows()
        {
            if (_captureWindow is CaptureWindowWrapper wrapper)
            {
                foreach (var owned in wrapper.CaptureWindow.OwnedWindows.Cast<System.Windows.Window>().ToList())
                    owned.Close();
            }
        }
    }
}
