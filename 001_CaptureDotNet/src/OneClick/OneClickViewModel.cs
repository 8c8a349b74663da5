using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.CaptureWindow;
using Microsoft.Win32;
using ObsaDex.Win32;
using SnagitCommonDotNet.Redirect;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.OneClick
{
    /// <summary>
    /// The one-click panel's state: how far it is open, the edge it docks to, and its commands.
    /// </summary>
    public class OneClickViewModel : ViewModelBase
    {
        private const string ProfilesExpandedValueName = "OneClickProfilesExpanded";

        private readonly ICaptureController _captureController;
        private readonly ICaptureSettingsProvider _captureSettingsProvider;
        private OneClickState _state = OneClickState.Collapsed;
        private DockSite _previewDockAt = DockSite.Top;
        private bool _profilesExpanded;
        private bool _isRegistered;
        private bool _uiEnabled = true;

        public OneClickViewModel(ICaptureController captureController, ICaptureSettingsProvider captureSettingsProvider, IRedirect redirect)
        {
            _captureController = captureController;
            _captureSettingsProvider = captureSettingsProvider;
            HelpCommand = new RelayCommand(() => redirect.LaunchRedirect(Redirects.OneClickHelp));
            ExitCommand = new RelayCommand(() => Application.Current?.Shutdown());
        }

        public ICommand HelpCommand { get; }

        public ICommand ExitCommand { get; }

        /// <summary>
        /// The presets that the panel's profile list starts.
        /// </summary>
        public ObservableCollection<CaptureSettings> Presets => _captureSettingsProvider.Presets;

        public OneClickState State
        {
            get => _state;
            set
            {
                if (SetProperty(ref _state, value))
                {
                    OnPropertyChanged(nameof(StateIsCollapsed));
                    OnPropertyChanged(nameof(VisualState));
                    OnPropertyChanged(nameof(OptionsOpen));
                }
            }
        }

        public bool StateIsCollapsed => State == OneClickState.Collapsed;

        /// <summary>
        /// The options toggle opens the options (Help, Exit) over the expanded panel and closes them again.
        /// </summary>
        public bool OptionsOpen
        {
            get => State == OneClickState.ExpandedPlusOptions;
            set => State = value ? OneClickState.ExpandedPlusOptions : OneClickState.Expanded;
        }

        /// <summary>
        /// The edge the panel docks to, or would dock to if dropped now while it is dragged.
        /// </summary>
        public DockSite PreviewDockAt
        {
            get => _previewDockAt;
            set
            {
                if (SetProperty(ref _previewDockAt, value))
                    OnPropertyChanged(nameof(VisualState));
            }
        }

        /// <summary>
        /// The panel's visual state (OneClickWindow.xaml): the dock edge, then Collapsed, Moving or
        /// Expanded.
        /// </summary>
        public string VisualState => PreviewDockAt + (State == OneClickState.Collapsed ? "Collapsed" : State == OneClickState.ExpandedMoving ? "Moving" : "Expanded");

        public bool ProfilesExpanded
        {
            get => _profilesExpanded;
            set => SetProperty(ref _profilesExpanded, value);
        }

        public bool IsRegistered
        {
            get => _isRegistered;
            set => SetProperty(ref _isRegistered, value);
        }

        /// <summary>
        /// False while the host disables the panel; the window's IsEnabled follows it.
        /// </summary>
        public bool UiEnabled
        {
            get => _uiEnabled;
            set => SetProperty(ref _uiEnabled, value);
        }

        public void LoadSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_captureController.GetSettingsRegistryPath()))
            {
                ProfilesExpanded = RegistryHelper.GetIntValue(key, ProfilesExpandedValueName, 0) != 0;
            }
        }

        public void SaveSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_captureController.GetSettingsRegistryPath()))
            {
                RegistryHelper.SetIntValue(key, ProfilesExpandedValueName, ProfilesExpanded ? 1 : 0);
            }
        }
    }
}
