/*
 * View model for the panoramic HUD. One command starts a capture and another ends it, each
 * announced by an event the HUD owner handles, and cancel, Escape included, raises a third event.
 * It keeps the latest preview bitmap, disposing each one it replaces, and tracks whether the UI is
 * in start or stop mode.
 */
using System;
using System.Windows;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using System.Drawing;

namespace CaptureDotNet.RecorderUI.HUD.Panoramic
{
    public class PanoramicHUDVm : HUDVm
    {
        public enum PreviewImageStatus
        {
            PEC_SUCCESS = 0,
            PEC_WARNING_ZERO_TRANSLATION,
            PEC_ERROR_NO_OVERLAP,
            PEC_FAIL_INSUFFICIENT_MEMORY
        };
        public PanoramicHUDVm(RecorderBoundaries recorderBoundaries) : base(recorderBoundaries){}

        public int PreviewImageHeight { get; private set; } = 140;

        public int PreviewImageWidth { get; private set; } = 140;

        private Image _previewImage;

        public Image PreviewImage
        {
            get { return _previewImage; }
            set
            {
                // The old image is disposed before the new one is stored, so any reference still
                // held to it points at a disposed image.
                _previewImage?.Dispose();
                _previewImage = value;
                OnPropertyChanged("PreviewImage");
                // The HUD size bindings are refreshed together with the image.
                OnPropertyChanged("HUDWidth");
                OnPropertyChanged("HUDHeight");
            }
        }

        public bool CancelEnabled 
        {
            get { return  _cancelEnabled; }
            set 
            {
                // Notifies only when the value actually changes.
                if (_cancelEnabled == value) return;
                _cancelEnabled = value;
                OnPropertyChanged("CancelEnabled");
            }
        }

        private bool _isPanoramicStartMode = true;
        public bool IsPanoramicStartMode
        {
            get { return _isPanoramicStartMode; }
            set
            {
                if (_isPanoramicStartMode == value) return;
                _isPanoramicStartMode = value;
                IsPanoramicStopMode = !_isPanoramicStartMode;
                OnPropertyChanged("IsPanoramicStartMode");
                OnPropertyChanged("IsPanoramicStopMode");
            }
        }

        private bool _isPanoramicStopMode;
        public bool IsPanoramicStopMode
        {
            get { return _isPanoramicStopMode; }
            set
            {
                if (_isPanoramicStopMode == value) return;
                _isPanoramicStopMode = value;
                // The two mode flags mirror each other, and the equality guards end the mutual
                // setter calls. Example: from start mode, setting IsPanoramicStopMode to true sets
                // stop to true and then start to false, and start's call back into stop returns at
                // the guard.
                IsPanoramicStartMode = !_isPanoramicStopMode;
                OnPropertyChanged("IsPanoramicStartMode");
                OnPropertyChanged("IsPanoramicStopMode");
            }
        }

        private RelayCommand _panoramicCommand;

        public event EventHandler PanoramicStartEvent;
        public event EventHandler PanoramicStopEvent;
        public event EventHandler PanoramicCancelEvent;

        private bool _cancelEnabled = true;

        public RelayCommand PanoramicCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _panoramicCommand ?? (_panoramicCommand = new RelayCommand(OnPanoramicCapture));
            }
        }

        private RelayCommand _endPanoramicCommand;
        public RelayCommand EndPanoramicCommand
        {
            get
            {
                return _endPanoramicCommand ?? (_endPanoramicCommand = new RelayCommand(OnEndPanoramicCapture));
            }
        }



        private void OnPanoramicCapture() {
            // StartedCapture is set even when nobody listens, but stop mode is entered only after
            // a subscriber has handled the start event.
            StartedCapture = true;
            var handler = PanoramicStartEvent;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
            IsPanoramicStopMode = true;
        }

        private void OnEndPanoramicCapture()
        {
            PanoramicStopEvent?.Invoke(this, EventArgs.Empty);
        }

        protected override void Cancel()
        {
            PanoramicCancelEvent?.Invoke(this, EventArgs.Empty);
        }

        protected override void EscapeCancel()
        {
            // Escape takes the same path as the cancel button.
            Cancel();
        }

        public void UpdatePreviewImage(IntPtr hbm, Panoramic.PreviewImageStatus status) {
            // Only a successful status replaces the preview; warnings and errors keep the last
            // good image.
            if (status == Panoramic.PreviewImageStatus.PEC_SUCCESS)
            {
                PreviewImage = Image.FromHbitmap(hbm);
            }
        }
    }
}
