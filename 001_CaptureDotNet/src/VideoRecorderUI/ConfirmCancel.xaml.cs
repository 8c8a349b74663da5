using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using SnagitCommonDotNet.Utilities;
using SnagitDotNetRes;
using System.ComponentModel;
using CaptureDotNet.VideoRecorderUI;

namespace CaptureDotNet.RecorderUI
{
    public partial class ConfirmCancel : Popup, INotifyPropertyChanged, IConfirmCancelVm
    {
        /// <summary>
        /// Why the recording would stop: a plain cancel, a restart, or a webcam failure.
        /// </summary>
        public enum CancelType
        {
            Cancel,
            Retry,
            CameraError,
        }

        private CancelType _cancelReason;

        public CancelType CancelReason
        {
            get { return _cancelReason; }
            set
            {
                _cancelReason = value;
                OnPropertyChanged("CancelReason");
            }
        }

        /// <summary>
        /// Backs IsOpen through the XAML binding to Visible.
        /// </summary>
        private bool _visible;
        private bool _showCancel = true;

        public bool ShowCancel
        {
            get { return _showCancel; }
            set
            {
                _showCancel = value;
                OnPropertyChanged("ShowCancel");
            }
        }

        private bool _showRestart;

        public bool ShowRestart
        {
            get { return _showRestart; }
            set
            {
                _showRestart = value;
                OnPropertyChanged("ShowRestart");
            }
        }

        public ConfirmCancel(VideoRecorderBoundaries boundaries)
        {
            Cancel = false;
            InitializeComponent();
            // The popup is its own binding source, so IsOpen follows Visible.
            DataContext = this;
            RecorderBoundaries = boundaries;

            // Visible is false at this point, so this only makes sure no area-change handler is
            // attached.
            RefreshBoundaries();
        }

        public bool Cancel { get; set; }

        public VideoRecorderBoundaries RecorderBoundaries { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;

                // Subscribes while shown and unsubscribes when hidden, so a hidden popup does not
                // follow recording-area changes.
                RefreshBoundaries();

                OnPropertyChanged("Visible");
            }
        }

        /// <summary>
        /// Shows the popup and waits, with the UI still running, until a button closes it; true
        /// when the user cancels or restarts, with Retry as the reason after a restart.
        /// </summary>
        public bool ConfirmCancelRecording(bool bRestart, bool bCameraError)
        {
            CancelReason = bCameraError ? CancelType.CameraError : CancelType.Cancel;
            // The engine offers a restart while recording; a failed camera leaves no redo.
            ShowRestart = bRestart && !bCameraError;
            Cancel = false;

            var answered = new DispatcherFrame();
            EventHandler closed = (sender, e) => answered.Continue = false;
            Closed += closed;
            Visible = true;
            Dispatcher.PushFrame(answered);
            Closed -= closed;
            return Cancel;
        }

        private void ContinueRecordingButton_Click(
            object sender, RoutedEventArgs e)
        {
            Cancel = false;
            Visible = false;
        }

        private void CancelRecordingButton_Click(
            object sender, RoutedEventArgs e)
        {
            Cancel = true;
            Visible = false;
        }

        private void RestartRecordingButton_Click(
            object sender, RoutedEventArgs e)
        {
            // Restart reports Cancel = true, the same result as the cancel button, with Retry as the reason.
            CancelReason = CancelType.Retry;
            Cancel = true;
            Visible = false;
        }

        /// <summary>
        ///     Move the confirmation window relative to the current recording boundaries.
        /// </summary>
        public void RefreshBoundaries()
        {
            if (Visible)
            {
                RecorderBoundaries.RecordingAreaChanged +=
                    RefreshLocation;

                RefreshLocation();
            }
            else
            {
                RecorderBoundaries.RecordingAreaChanged -=
                    RefreshLocation;
            }
        }

        /// <summary>
        ///     Refresh the location of the confirm on recording area change.
        /// </summary>
        public void RefreshLocation()
        {
            // The boundaries object is unchanged; raising the change makes bindings re-read it and
            // move the popup.
            OnPropertyChanged("RecorderBoundaries");
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Does nothing when there are no listeners.
            if (PropertyChanged == null) return;
            var e = new PropertyChangedEventArgs(propertyName);
            PropertyChanged( this, e );
        }
        #endregion
    }
}
