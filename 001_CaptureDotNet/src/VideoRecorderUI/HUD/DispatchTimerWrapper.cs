/*
 * Adapts a DispatcherTimer to IDispatchTimer, so code can use the timer through the interface and
 * substitute another implementation. Interval, IsEnabled, Start and Stop pass straight through,
 * and the inner timer's ticks are re-raised as this object's Tick event.
 */
using System;
using System.Windows.Threading;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    public class DispatchTimerWrapper : IDispatchTimer
    {
        public event EventHandler Tick;

        private readonly DispatcherTimer _timer;

        public DispatchTimerWrapper()
        {
            _timer = new DispatcherTimer();
            _timer.Tick += OnTick;
        }

        //Inherrited methods
        public TimeSpan Interval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        public bool IsEnabled
        {
            get { return _timer.IsEnabled; }
            set { _timer.IsEnabled = value; }
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void OnTick(object sender, EventArgs e)
        {
            // The event is copied to a local so a handler that unsubscribes between the check and
            // the call cannot null it. The sender passed on is the inner DispatcherTimer, not the
            // wrapper.
            var handler = Tick;
            if (handler != null)
                handler(sender, e);
        }
    }
}
