/*
 * Base view model for recorder windows that keeps the HUD placed beside the recording frame. The
 * HUD position is recomputed from HUDWidth, HUDHeight and the frame whenever either size is set or
 * the recording area changes. The result is published through HUDLeft and HUDTop, which raise
 * change notifications. Derived classes control HUDVisible and the position setters.
 */
using System.Windows;
using CaptureDotNet.VideoRecorderUI.HUD;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.VideoRecorderUI
{
    public abstract class RecorderWindowVm : VmBase
    {
        private double _HUDHeight;
        private double _HUDLeft;
        private double _HUDTop;
        private bool _HUDVisible;
        private VideoRecorderHUDVm _HUDVm;
        private double _HUDWidth;
        protected readonly VideoRecorderBoundaries _videoRecorderBoundaries;

        protected RecorderWindowVm(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            _videoRecorderBoundaries = videoRecorderBoundaries;

            // The constructor subscribes to the object passed in, not to the overridable
            // VideoRecorderBoundaries property, and it needs a non-null argument.
            videoRecorderBoundaries.RecordingAreaChanged += OnRecordingAreaChanged;
        }

        #region VideoRecorderBoundaries Property

        public virtual VideoRecorderBoundaries VideoRecorderBoundaries
        {
            get { return _videoRecorderBoundaries; }
        }

        #endregion VideoRecorderBoundaries Property

        #region HUD Methods

        public double HUDHeight
        {
            get { return _HUDHeight; }
            set
            {
                _HUDHeight = value;

                // Each size setter recomputes the position on its own. Setting the width and then
                // the height runs the calculation twice, the first time with the old height. These
                // setters raise no change notification of their own.
                RefreshHUDPosition();
            }
        }

        public double HUDLeft
        {
            get { return _HUDLeft; }
            protected set
            {
                _HUDLeft = value;

                OnPropertyChanged("HUDLeft");
            }
        }

        protected bool HUDInRecordingArea
        {
            // Only the HUD's top-left corner is tested against the scaled recording area, not the
            // whole HUD.
            get { return VideoRecorderBoundaries.RecordingAreaScaled.Contains(HUDLeft, HUDTop); }
        }

        public double HUDTop
        {
            get { return _HUDTop; }
            protected set
            {
                _HUDTop = value;

                OnPropertyChanged("HUDTop");
            }
        }

        public bool HUDVisible
        {
            get { return _HUDVisible; }
            protected set
            {
                _HUDVisible = value;
                OnPropertyChanged("HUDVisible");
            }
        }

        public VideoRecorderHUDVm HUDVm
        {
            get { return _HUDVm; }
            set
            {
                _HUDVm = value;
                OnPropertyChanged("HUDVm");
            }
        }

        public double HUDWidth
        {
            get { return _HUDWidth; }
            set
            {
                _HUDWidth = value;

                RefreshHUDPosition();
            }
        }

        #endregion HUD Methods

        protected virtual void OnRecordingAreaChanged()
        {
            // The HUD position is updated before listeners learn that the boundaries changed.
            RefreshHUDPosition();

            OnPropertyChanged("VideoRecorderBoundaries");
        }

        protected virtual void RefreshHUDPosition()
        {
            // The property is read through the virtual getter, so an override also changes where
            // the HUD is placed.
            Point hudPos = VideoRecorderHUDPosition.Calculate(new Size(HUDWidth, HUDHeight),
                                                              VideoRecorderBoundaries.CompleteFrame);

            HUDLeft = hudPos.X;
            HUDTop = hudPos.Y;
        }
    }
}
