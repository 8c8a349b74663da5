using System;
using System.Windows.Interop;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    /// <summary>
    /// Runs a step-capture session: shows the HUD, tells the engine to start (leaving the HUD out
    /// of the captures), counts the steps the engine reports, and passes pause, restart, done and
    /// cancel on to the engine.
    /// </summary>
    public class StepCaptureHudWrapper : IStepCaptureHud
    {
        private readonly IUIFactory _uiFactory;
        private readonly IStepCaptureInterop _interop;
        private readonly StepCaptureHudViewModel _viewModel;
        private IStepCaptureHudWindow _window;
        private bool _started;

        public StepCaptureHudWrapper(IUIFactory uiFactory, IStepCaptureInterop interop)
        {
            _uiFactory = uiFactory;
            _interop = interop;
            _viewModel = new StepCaptureHudViewModel
            {
                PauseCommand = new RelayCommand(TogglePause),
                RestartCommand = new RelayCommand(Restart),
                DoneCommand = new RelayCommand(() => Finish(_interop.CaptureCompleted)),
                CancelCommand = new RelayCommand(() => Finish(_interop.CaptureCancelled)),
            };
            _interop.StepCaptured += OnStepCaptured;
        }

        /// <summary>
        /// Blocks until the session is done or cancelled; the HUD's close box cancels it as Cancel does.
        /// </summary>
        public void PerformCapture()
        {
            _viewModel.StepCount = 0;
            _viewModel.IsPaused = false;
            _window = _uiFactory.CreateStepCaptureHudWindow();
            _window.DataContext = _viewModel;
            _window.Loaded += (s, e) =>
            {
                _started = _interop.CaptureStarted(new WindowInteropHelper(_window.GetWindow()).Handle);
                if (!_started)
                    _window.Close();
            };
            _window.ShowDialog();
            _window = null;
            if (_started)
                Finish(_interop.CaptureCancelled);
        }

        public void TogglePause()
        {
            _viewModel.IsPaused = !_viewModel.IsPaused;
            _interop.PauseToggled(_viewModel.IsPaused);
        }

        private void Restart()
        {
            if (_interop.CaptureRestarted())
                _viewModel.StepCount = 0;
        }

        private void Finish(Action tellEngine)
        {
            _started = false;
            tellEngine();
            _window?.Close();
        }

        /// <summary>
        /// The engine may report from its own thread, so the count is raised on the HUD's.
        /// </summary>
        private void OnStepCaptured(object sender, StepCapturedEventArgs e)
        {
            var window = _window?.GetWindow();
            if (window == null)
                _viewModel.StepCount++;
            else
                window.Dispatcher.BeginInvoke(new Action(() => _viewModel.StepCount++));
        }
    }
}
