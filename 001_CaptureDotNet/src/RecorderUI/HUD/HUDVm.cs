using System;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// Base of the HUD view models: the recording area they follow, visibility, minimised state
    /// (raising MinimizeEvent or MaximizeEvent for the window when it changes) and the cancel
    /// command.
    /// </summary>
    public abstract class HUDVm : ViewModelBase
    {
        private bool _isHudVisible;
        private bool _isMinimized;
        private bool _startedCapture;
        private RelayCommand _cancelCommand;

        protected HUDVm(RecorderBoundaries recorderBoundaries)
        {
            RecorderBoundaries = recorderBoundaries;
        }

        public event EventHandler MinimizeEvent;
        public event EventHandler MaximizeEvent;

        public RecorderBoundaries RecorderBoundaries { get; }

        public bool IsHudVisible
        {
            get => _isHudVisible;
            set => SetProperty(ref _isHudVisible, value);
        }

        public bool IsMinimized
        {
            get => _isMinimized;
            set
            {
                if (SetProperty(ref _isMinimized, value))
                    (value ? MinimizeEvent : MaximizeEvent)?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool StartedCapture
        {
            get => _startedCapture;
            set => SetProperty(ref _startedCapture, value);
        }

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));

        protected abstract void Cancel();

        protected abstract void EscapeCancel();
    }
}
