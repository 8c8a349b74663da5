/*
 * Holds one selected recording area and derives the rectangles drawn around it. The area is stored
 * once in _recordingArea; RecordingAreaScaled converts it with ScaleUI, RecordingAreaFrame grows
 * that by FrameWidth, and AreaWithResizeMargin and CompleteFrame grow the frame further. Every
 * change goes through the RecordingArea setter, which raises RecordingAreaChanged and then
 * refreshes notifications for every derived rectangle, since none of them stores a value of its
 * own.
 */
using WPFCommonViewModel.ViewModel;
using Rect = System.Windows.Rect;
using ObsaDex.Win32;
using System.Windows;

namespace CaptureDotNet.RecorderUI
{
    public class RecorderBoundaries : ViewModelBase
    {
        public delegate void RecordingAreaChangedEventHandler();
        public event RecordingAreaChangedEventHandler RecordingAreaChanged;
        /// <summary>
        /// The only backing store for all the rectangles below, kept in the units that
        /// RecordingAreaScaled converts from.
        /// </summary>
        Rect _recordingArea;
        public const double ResizeMargin = 5;

        void NotifyRecordingAreaChanged()
        {
            if (RecordingAreaChanged != null)
            {
                RecordingAreaChanged();
            }

            UpdateRecordingAreaBindings();
        }

        /// <summary>
        /// All five notifications are needed because RecordingAreaFrame, RecordingAreaScaled,
        /// CompleteFrame and AreaWithResizeMargin are computed from the same stored area.
        /// </summary>
        public void UpdateRecordingAreaBindings()
        {
            OnPropertyChanged("CompleteFrame");
            OnPropertyChanged("AreaWithResizeMargin");
            OnPropertyChanged("RecordingAreaFrame");
            OnPropertyChanged("RecordingAreaScaled");
            OnPropertyChanged("RecordingArea");
        }

        public virtual Rect RecordingArea
        {
            get { return _recordingArea; }
            set
            {
                // An equal value returns early, so listeners get neither the event nor property
                // notifications for an assignment that changes nothing.
                if (_recordingArea == value)
                {
                    return;
                }
                _recordingArea = value;
                NotifyRecordingAreaChanged();
            }

        }
        
        public Rect RecordingAreaScaled
        {
            get
            {
                return ScaleUI.ConvertPixelsToPoints(_recordingArea);
            }
            set
            {
                Rect newValue = value;
                ScaleUI.ConvertPointsToPixels(ref newValue);
                // Assigns through the property rather than the field, so the equality check and
                // notifications also apply to writes in scaled units.
                RecordingArea = newValue;
            }
        }

        public double FrameWidth { get { return 1; } }

        public Rect CompleteFrame
        {
            get 
            {
                Rect completeFrame = RecordingAreaFrame;
                // Worked example with a scaled area at (100,100) of size 200x150: the frame is
                // (99,99,202,152), and growing it by 30 per side gives (69,69,262,212).
                completeFrame.Inflate(30, 30);
                return completeFrame;

            }
        }

        public Rect AreaWithResizeMargin
        {
            get
            {
                Rect areaWithResizeMargin = RecordingAreaFrame;
                areaWithResizeMargin.Inflate(ResizeMargin, ResizeMargin);
                return areaWithResizeMargin;
            }
        }

        public Rect RecordingAreaFrame
        {
            get
            {
                Rect frame = RecordingAreaScaled;
                frame.Inflate(FrameWidth, FrameWidth);
                return frame;
            }
        }
    }
}
