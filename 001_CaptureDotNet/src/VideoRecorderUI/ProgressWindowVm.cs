/*
 * View model for the progress window shown while a recording is finalized. It supplies the
 * localized message and font size, plus a Visible flag that ShowProgressWindow turns on. Close
 * asks the bound window to close through CloseEvent. Recording-area changes are re-raised as a
 * RecordingBoundaries change so that position bindings update.
 */
using System;
using SnagitCommonDotNet.Utilities;
using SnagitDotNetRes;

namespace CaptureDotNet.VideoRecorderUI
{
    public class ProgressWindowVm : VmBase
    {
        public delegate void CloseEventHandler();

        public ProgressWindowVm(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            RecordingBoundaries = videoRecorderBoundaries;
            // The subscription is made in the constructor, so the boundaries passed in must not be
            // null.
            RecordingBoundaries.RecordingAreaChanged += OnRecordingAreaChanged;
        }
        #region Close delegation

        public event CloseEventHandler CloseEvent;

        public VideoRecorderBoundaries RecordingBoundaries { get; set; }

        private bool _visible;
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;

                OnPropertyChanged("Visible");
            }
        }

        public string ProgressMessage
        {
            get
            {
                return SnagitResources.Manager.GetString("IDS_FINALIZING_MESSAGE");
            }
        }

        public int ProgressMessageFont
        {
            get
            {
                int size;

                // When the resource string is missing or is not an integer, TryParse fails and a
                // size of 48 is used.
                if (!Int32.TryParse(SnagitResources.Manager.GetString(
                                "IDS_FINALIZING_MESSAGE_FONT_SIZE"),
                                out size))
                {
                    size = 48;
                }
                return size;
            }
        }

        public void ShowProgressWindow()
        {
            Visible = true;
        }

        public void Close()
        {
            // With no window subscribed, Close does nothing.
            if (CloseEvent!= null)
                CloseEvent();
        }
        #endregion

        private void OnRecordingAreaChanged()
        {
            OnPropertyChanged("RecordingBoundaries");
        }
    }
}
