/*
 * Abstracts a timer that raises Tick, with a settable Interval and enabled flag, and explicit
 * Start and Stop.
 */
using System;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    public interface IDispatchTimer
    {
        event EventHandler Tick;

        TimeSpan Interval { get; set; }

        bool IsEnabled { get; set; }

        void Start();

        void Stop();
    }
}
