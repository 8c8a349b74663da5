using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    /// <summary>
    /// What the step-capture HUD shows and the buttons it offers; StepCaptureHudWrapper sets the
    /// commands.
    /// </summary>
    public class StepCaptureHudViewModel : ViewModelBase
    {
        private int _stepCount;
        private bool _isPaused;

        public int StepCount { get => _stepCount; set => SetProperty(ref _stepCount, value); }
        public bool IsPaused { get => _isPaused; set => SetProperty(ref _isPaused, value); }
        public ICommand PauseCommand { get; set; }
        public ICommand RestartCommand { get; set; }
        public ICommand DoneCommand { get; set; }
        public ICommand CancelCommand { get; set; }
    }
}
