/*
 * Turns recorder state notifications into .NET events. Each On method wraps its arguments, if any,
 * in a new event-args object and raises the matching event. Handlers run synchronously on
 * whichever thread calls the method. A notification with no subscribers is dropped by the
 * null-conditional invoke.
 */
using System;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI
{
/// <summary>
/// Args that come with a RecorderInitialized event
/// </summary>
public class RecorderInitialzedEventArgs : EventArgs
    {
    /// <summary>
    /// Passed through unchanged from OnRecorderInitialized, so every handler receives the same
    /// settings instance.
    /// </summary>
    public RecorderUISettings Settings { get; }
    public RecorderInitialzedEventArgs ( RecorderUISettings settings )
        {
        Settings = settings;
        }
    }

/// <summary>
/// Args that come with a RecorderStopped event
/// </summary>
public class RecorderStoppedEventArgs : EventArgs
    {
    public bool Reselecting { get; }
    public RecorderStoppedEventArgs ( bool reselecting )
        {
        Reselecting = reselecting;
        }
    }

/// <summary>
/// Class that is notified when state of recorder changes
/// </summary>
public class RecorderStateListener : IRecorderStateListenerInterop, IRecorderStateListener
    {
    public event EventHandler<RecorderInitialzedEventArgs> RecorderInitialized;
    public event EventHandler<RecorderStoppedEventArgs> RecorderStopped;
    /// <summary>
    /// Events that carry no data are raised with EventArgs.Empty instead of a new args object.
    /// </summary>
    public event EventHandler RecorderPaused;
    public event EventHandler RecorderCapture;
    public event EventHandler RecorderCountdownBegin;
    public event EventHandler RecorderReset;

    public void OnRecorderInitialized ( RecorderUISettings settings )
        {
        RecorderInitialized?.Invoke( this, new RecorderInitialzedEventArgs( settings ) );
        }

    public void OnRecorderStopped ( bool reselecting )
        {
        RecorderStopped?.Invoke ( this, new RecorderStoppedEventArgs ( reselecting ) );
        }

    public void OnRecorderPaused ()
        {
        RecorderPaused?.Invoke ( this, EventArgs.Empty );
        }

    public void OnRecorderCapture ()
        {
        RecorderCapture?.Invoke ( this, EventArgs.Empty );
        }

    public void OnRecorderCountdownBegin ()
        {
        RecorderCountdownBegin?.Invoke( this, EventArgs.Empty );
        }

    public void OnRecorderReset ()
        {
        RecorderReset?.Invoke ( this, EventArgs.Empty );
        }
    }
}
