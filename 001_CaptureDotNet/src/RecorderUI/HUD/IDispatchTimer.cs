/*
 * Declares the recorder HUD states and a timer abstraction with a Tick event, an interval, an
 * enabled flag and start/stop control.
 */
using System;

namespace CaptureDotNet.RecorderUI.HUD
{
    public enum RecorderHUDState
    {
        Selection,
        Recording,
        Countdown,
        ReadyToRecord,
        Paused
    }

    public interface IDispatchTimer
    {
        event EventHandler Tick;
        TimeSpan Interval { get; set; }
        bool IsEnabled { get; set; }
        void Start();
        void Stop();
    }
}
