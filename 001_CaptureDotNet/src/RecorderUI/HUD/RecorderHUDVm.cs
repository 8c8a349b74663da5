using System;
using System.Windows;
using System.Windows.Input;
using CaptureDotNet.RecorderUI.AudioControls;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// View model of the recorder HUD window (RecorderHUD with its VideoCaptureHUD controls): the
    /// HUD state, the recording area that the size boxes change, the audio controls, and the
    /// close, minimize, maximize and cancel requests that the window and its owner act on.
    /// </summary>
    public class RecorderHUDVm : ViewModelBase
    {
        private RecorderHUDState _state;
        private bool _isMinimized;
        private ICommand _cancelCommand;
        private ICommand _minimizeCommand;

        public RecorderHUDVm(RecorderBoundaries recorderBoundaries, AudioControlsVm audioControls)
        {
            RecorderBoundaries = recorderBoundaries;
            AudioControls = audioControls;
        }

        public delegate void CloseEventHandler();

        public event CloseEventHandler CloseEvent;
        public event EventHandler MinimizeEvent;
        public event EventHandler MaximizeEvent;
        public event EventHandler CancelEvent;

        public RecorderBoundaries RecorderBoundaries { get; }

        public AudioControlsVm AudioControls { get; }

        public RecorderHUDState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        public bool IsMinimized
        {
            get => _isMinimized;
            set => SetProperty(ref _isMinimized, value);
        }

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(() => CancelEvent?.Invoke(this, EventArgs.Empty)));

        public ICommand MinimizeCommand => _minimizeCommand ?? (_minimizeCommand = new RelayCommand(() =>
        {
            IsMinimized = true;
            MinimizeEvent?.Invoke(this, EventArgs.Empty);
        }));

        public void Maximize() => MaximizeEvent?.Invoke(this, EventArgs.Empty);

        public void Close() => CloseEvent?.Invoke();

        /// <summary>
        /// Gives the recording area the typed size in pixels, keeping its top-left corner.
        /// </summary>
        public void ResizeSelection(int width, int height)
        {
            var area = RecorderBoundaries.RecordingArea;
            RecorderBoundaries.RecordingArea = new Rect(area.X, area.Y, width, height);
        }
    }
}
