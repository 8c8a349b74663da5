/*
 * Measures elapsed recording time across pauses and reports it once a second. StartingPoint holds
 * the time already banked. Accumulated is the time since AccumulatedStartTime, counted only while
 * the ticker is enabled. CurrentTotal is their sum. Start stamps the start time and starts the
 * ticker. Stop banks the accumulated time into StartingPoint, whose setter restamps the clock and
 * reports the new total, and then stops the ticker.
 */
using System;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    public class VideoRecorderDurationTimer
    {
        public delegate void VideoDurationChangedEventHandler(TimeSpan duration);

        public event VideoDurationChangedEventHandler VideoDurationChanged;

        public VideoRecorderDurationTimer()
            : this(new DispatchTimerWrapper(), new Utils.DateTimeWrapper())
        {

        }

        /// <summary>
        /// Timer and clock are injected so substitutes can drive it; the ticker starts disabled
        /// with a one-second interval.
        /// </summary>
        public VideoRecorderDurationTimer(IDispatchTimer timer, Utils.IDateTime time)
        {
            Ticker = timer;
            Ticker.IsEnabled = false;
            Ticker.Interval = new TimeSpan(0, 0, 1);
            Ticker.Tick += DurationTimerTick_Event;

            Time = time;
        }

        protected Utils.IDateTime Time { get; set; }

        protected IDispatchTimer Ticker { get; set; }

        protected TimeSpan Accumulated
        {
            get
            {
                if (Ticker.IsEnabled)
                {
                    // For example, with a start time 4 seconds ago, this returns 4 seconds.
                    return Time.Now - AccumulatedStartTime;
                }
                return TimeSpan.FromMilliseconds(0);
            }
        }

        protected DateTime AccumulatedStartTime { get; set; }

        public TimeSpan CurrentTotal => StartingPoint + Accumulated;

        private TimeSpan _startingPoint = TimeSpan.FromMilliseconds(0);

        public virtual TimeSpan StartingPoint
        {
            protected get { return _startingPoint; }
            set
            {
                // Restamping the start time keeps time before this assignment from being counted
                // twice: banking 5 seconds resets Accumulated to zero, so the total stays 5.
                _startingPoint = value;
                AccumulatedStartTime = Time.Now;

                VideoDurationChanged?.Invoke(CurrentTotal);
            }
        }

        protected void DurationTimerTick_Event(object sender, EventArgs e)
        {
            VideoDurationChanged?.Invoke(CurrentTotal);
        }

        public virtual void Start()
        {
            AccumulatedStartTime = Time.Now;
            Ticker.Start();
        }

        public virtual void Stop()
        {
            // Accumulated is read before Ticker.Stop(), while the ticker still reports enabled;
            // otherwise it would read zero and the elapsed time would be lost.
            StartingPoint += Accumulated;
            Ticker.Stop();
        }
    }
}
