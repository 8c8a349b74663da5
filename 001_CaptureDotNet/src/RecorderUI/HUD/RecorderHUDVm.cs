using System;
using System.Windows;
using System.Windows.Input;
using CaptureDotNet.RecorderUI.AudioControls;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// View model of the recorder HUD window (RecorderHUD with its VideoCaptureHUD controls): the
    /// HUD state, the audio controls, the recording area that the size boxes change, and the close
    /// and cancel requests that the window and its owner act on.
    /// </summary>
    public class RecorderHUDVm : HUDVm
    {
        private RecorderHUDState _state;
        private ICommand _minimizeCommand;

        public RecorderHUDVm(RecorderBoundaries recorderBoundaries, AudioControlsVm audioControls)
            : base(recorderBoundaries)
        {
            AudioControls = audioControls;
        }

        public delegate void CloseEventHandler();

        public event CloseEventHandler CloseEvent;
        public event EventHandler CancelEvent;

        public AudioControlsVm AudioControls { get; }

        public RecorderHUDState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        public ICommand MinimizeCommand => _minimizeCommand ?? (_minimizeCommand = new RelayCommand(() => IsMinimized = true));

        public void Close() => CloseEvent?.Invoke();

        /// <summary>
        /// Gives the recording area the typed size in pixels, keeping its top-left corner.
        /// </summary>
        public void ResizeSelection(int width, int height)
        {
            var area = RecorderBoundaries.RecordingArea;
            RecorderBoundaries.RecordingArea = new Rect(area.X, area.Y, width, height);
        }

        protected override void Cancel() => CancelEvent?.Invoke(this, EventArgs.Empty);

        protected override void EscapeCancel() => Cancel();
    }
}
