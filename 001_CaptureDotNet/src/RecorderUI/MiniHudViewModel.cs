/*
 * Holds the pause and camera-toggle commands for the mini HUD window, plus the full HUD view model
 * passed in at construction. Both commands can be assigned after creation, and SetProperty
 * notifies bindings when they change.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// View model of mini HUD window.
    /// </summary>
    internal sealed class MiniHudViewModel : ViewModelBase
    {
        public MiniHudViewModel(SnagitRecordingHudViewModel hudViewModel)
        {
            HudViewModel = hudViewModel;
        }

        public ICommand PauseCommand
        {
            get => _pauseCommand;
            set => SetProperty(ref _pauseCommand, value);
        }

        public ICommand ToggleCameraCommand
        {
            get => _toggleCameraCommand;
            set => SetProperty(ref _toggleCameraCommand, value);
        }

        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        public SnagitRecordingHudViewModel HudViewModel { get; }

        private ICommand _pauseCommand;
        private ICommand _toggleCameraCommand;
    }
}
