using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// The webcam swap button: swaps the preview between a corner and full screen.
    /// </summary>
    public class WebcamSwapWindowViewModel : ViewModelBase
    {
        private bool _fullScreenToggled;

        public bool FullScreenToggled { get => _fullScreenToggled; set => SetProperty(ref _fullScreenToggled, value); }

        public ICommand ToggleFullScreenCommand { get; set; }

        /// <summary>
        /// Hides the button from recordings.
        /// </summary>
        public bool EnableMasking { get; set; }
    }
}
