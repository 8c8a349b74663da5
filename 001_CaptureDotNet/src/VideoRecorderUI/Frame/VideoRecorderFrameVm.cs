/*
 * Tracks whether a recording frame is recording and visible, and switches the inherited HUDVisible
 * flag to match. Capturing and Countdown hide the HUD, and Paused and Stopped show it again, but
 * each changes it only when HUDInRecordingArea is true. Capturing sets Recording to true, and the
 * other three set it to false. Close hides the HUD and then raises CloseEvent.
 */
namespace CaptureDotNet.VideoRecorderUI.Frame
{
    public class VideoRecorderFrameVm : RecorderWindowVm
    {
        public delegate void CloseEventHandler();
        public event CloseEventHandler CloseEvent;

        private bool _recording;
        public bool Recording
        {
            get
            {
                return _recording;
            }
            // Recording can change only through the state methods below.
            private set
            {
                _recording = value;
                OnPropertyChanged("Recording");
            }
        }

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
                // The HUD is shown only while the frame is visible and the HUD lies outside the
                // recording area. For example, Visible set to true with HUDInRecordingArea true
                // gives HUDVisible false.
                HUDVisible = (value) && (!HUDInRecordingArea);
            }
        }

        public VideoRecorderFrameVm(VideoRecorderBoundaries videoRecordingBoundaries)
            : base(videoRecordingBoundaries)
        {
        }

        public void Capturing()
        {
            Recording = true;
            if (HUDInRecordingArea)
            {
                HUDVisible = false;
            }
        }

        public void Close()
        {
            HUDVisible = false;

            // The delegate is copied to a local first, so the null check and the call use the same
            // reference even if a subscriber is removed in between.
            CloseEventHandler handler = CloseEvent;
            if (handler != null)
            {
                handler();
            }
        }

        public void Countdown()
        {
            Recording = false;
            if (HUDInRecordingArea)
            {
                HUDVisible = false;
            }
        }

        public void Paused()
        {
            Recording = false;

            // Do this last.
            if (HUDInRecordingArea)
            {
                HUDVisible = true;
            }
        }

        public void Stopped()
        {
            Recording = false;
            if (HUDInRecordingArea)
            {
                HUDVisible = true;
            }
        }
    }
}
