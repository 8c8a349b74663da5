/*
 * Tracks elapsed recording time across start and stop cycles. A one-second ticker raises
 * VideoDurationChanged with CurrentTotal, which is StartingPoint plus the time since the last
 * Start while the ticker runs. Stop folds that live span into StartingPoint, so a later Start
 * resumes from there.
 */
using System;
using System.Diagnostics;

namespace CaptureDotNet.RecorderUI.HUD
{
    public class VideoRecorderDurationTimer
    {
        public VideoRecorderDurationTimer()
            : this(new VideoRecorderUI.HUD.DispatchTimerWrapper(), new Utils.DateTimeWrapper())
        {
        }

        TimeSpan _startingPoint = TimeSpan.FromMilliseconds(0);

        public VideoRecorderDurationTimer(VideoRecorderUI.HUD.IDispatchTimer timer, Utils.IDateTime time)
        {
            Ticker = timer;
            Ticker.IsEnabled = false;
            Ticker.Interval = (new TimeSpan(0, 0, 1));
            Ticker.Tick += DurationTimerTick_Event;

            Time = time;
        }

        protected Utils.IDateTime Time { get; set; }
        protected VideoRecorderUI.HUD.IDispatchTimer Ticker { get; set; }

        #region Stopwatch

        protected TimeSpan Accumulated
        {
            get
            {
                // While the ticker runs, the span is measured from the last Start or StartingPoint
                // assignment. When the ticker is stopped the span is zero, so the total rests on
                // StartingPoint alone.
                if (Ticker.IsEnabled)
                {
                    return Time.Now - AccumulatedStartTime;
                }

                return TimeSpan.FromMilliseconds(0);
            }
        }

        protected DateTime AccumulatedStartTime { get; set; }

        #endregion

        public TimeSpan CurrentTotal
        {
            get
            {
                return StartingPoint + Accumulated;
            }
        }

        public virtual TimeSpan StartingPoint
        {
            protected get
            {
                return _startingPoint;
            }

            set
            {
                _startingPoint = value;
                // Restarting the live span here keeps time already folded into the new value from
                // being counted twice.
                AccumulatedStartTime = Time.Now;

                if (VideoDurationChanged != null)
                {
                    VideoDurationChanged(CurrentTotal);
                }
            }
        }

        protected void DurationTimerTick_Event(Object sender, EventArgs e)
        {
            if (VideoDurationChanged != null)
            {
                VideoDurationChanged(CurrentTotal);
            }
        }

        public virtual void Start()
        {
            AccumulatedStartTime = Time.Now;
            Ticker.Start();
        }

        public virtual void Stop()
        {
            // This must run before Ticker.Stop, because with the ticker disabled Accumulated is
            // zero and the span would be lost. For example, stopping 5s after a start from 0 gives
            // 5s; after a restart, CurrentTotal reads 8s three seconds later.
            StartingPoint = StartingPoint + Accumulated;
            Ticker.Stop();
        }

        public delegate void VideoDurationChangedEventHandler(TimeSpan duration);

        public event VideoDurationChangedEventHandler VideoDurationChanged;
    }
}
