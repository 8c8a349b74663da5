/*
 * Counts down from three on the dispatcher of the thread that builds it, and reports each
 * remaining-second value and then completion. StartTimer sets the count to 3 and starts a
 * one-second DispatcherTimer. Each tick lowers the count, and the tick that finds it at 1 or less
 * raises completion and then calls StopTimer, which resets the count to 3. Listeners therefore see
 * 3, 2 and 1, then completion, then another 3.
 */
#region Using directives

using System;
using System.Windows.Threading;

#endregion

namespace CaptureDotNet.VideoRecorderUI.Countdown
{
    public class VideoRecorderCountdownTimer
    {
        public delegate void CountdownCompleteEventHandler();

        public delegate void SecondsRemainingChangedEventHandler(int secondsRemaining);

        public VideoRecorderCountdownTimer()
        {
            Ticker = new DispatcherTimer {IsEnabled = false};
            Ticker.Interval = new TimeSpan(0, 0, 1);
            Ticker.Tick += CountdownTimerTick_Event;
        }

        public event CountdownCompleteEventHandler CountdownCompleteEvent;
        public event SecondsRemainingChangedEventHandler SecondsRemainingChangedEvent;

        private DispatcherTimer Ticker { get; set; }

        private int _secondsRemaining = 3;

        public int SecondsRemaining
        {
            get { return _secondsRemaining; }
            set
            {
                _secondsRemaining = value;
                OnSecondsRemainingChanged();
            }
        }

        private void CountdownTimerTick_Event(object sender, EventArgs e)
        {
            // Completion is raised before StopTimer, so handlers still see the count at 1. The
            // reset that follows sends one more change notification, with 3.
            if (SecondsRemaining <= 1)
            {
                OnCountdownComplete();
                StopTimer();
            }
            else
                SecondsRemaining -= 1;
        }

        private void OnCountdownComplete()
        {
            if (CountdownCompleteEvent != null)
                CountdownCompleteEvent();
        }

        private void OnSecondsRemainingChanged()
        {
            if (SecondsRemainingChangedEvent != null)
                SecondsRemainingChangedEvent(SecondsRemaining);
        }

        public void StartTimer()
        {
            // Calling this while the timer is running does nothing, so the count is not reset in
            // the middle of a countdown.
            if (!Ticker.IsEnabled)
            {
                SecondsRemaining = 3;
                Ticker.Start();
            }
        }

        public void StopTimer()
        {
            if (Ticker.IsEnabled)
                Ticker.Stop();
            SecondsRemaining = 3;
        }
    }
}
