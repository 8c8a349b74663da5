/*
 * Decides how a recording should respond to a recorder error and returns a response code from the
 * allowed set. For a system audio problem while system audio is muted, it picks a response without
 * asking the user. Every other case shows an error dialog on the UI thread, and known error codes
 * also get a help redirect. When called off the UI thread, it queues the dialog through the
 * dispatcher and blocks on the wait handle until the dialog code signals it. The dialog's result
 * reaches the waiting call through the shared response field.
 */
namespace CaptureDotNet.RecorderUI
{
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;

internal class RecorderErrorResponseDecider : IRecorderErrorResponseDecider
    {
    /// <summary>
    /// Default wiring uses the running application's dispatcher, or a null dispatcher when there is
    /// no current Application. Its auto-reset handle starts unsignalled.
    /// </summary>
    public RecorderErrorResponseDecider ( IRedirect redirect ) : this ( redirect , new DispatcherWrapper ( Application.Current?.Dispatcher ), new MockableEventWaitHandle ( false, EventResetMode.AutoReset )) { }

    /// <summary>
    /// Abort is the fallback answer. It is restored at the start of every call and stays if the
    /// dialog is not confirmed.
    /// </summary>
    private VideoError.ErrorResponse _response = VideoError.ErrorResponse.ERR_ABORT;

    private readonly IDispatcher _uiThreadDispatcher;
    private readonly IEventWaitHandle _waitHandle;
    private readonly IRedirect _redirect;


    public RecorderErrorResponseDecider ( IRedirect redirect, IDispatcher uiThreadDispatcher, IEventWaitHandle waitHandle )
        {
        _redirect = redirect;
        _uiThreadDispatcher = uiThreadDispatcher;
        _waitHandle = waitHandle;
        }

    public string DialogTitle { get; set; }
    public string DialogMessage { get; set; }
    public bool AbortOnRedirect { get; set; }
    public bool DisableSystemAudio { get; private set; }
    public Func<Window> GetParentWindow { get; set; }
    public bool IsSystemAudioMuted { get; set; }

    public int GetResponse ( int recordingError, int dwAllowableResponses )
        {
        DisableSystemAudio = false;

        // Clears any signal left by an earlier call that showed the dialog directly on the UI
        // thread, where Set ran with no one waiting. Without this, a later off-thread call could
        // return before its own dialog closes.
        _waitHandle.Reset();
        _response = VideoError.ErrorResponse.ERR_ABORT;

        switch (recordingError)
            {
            case (int) RECORDING_ERROR.RE_SYSTEMAUDIO_PROBLEM :
                if (IsSystemAudioMuted)
                    {
                    // With system audio muted no dialog is shown. Continue is preferred over
                    // restart, each checked as a bit of the allowable mask, and the answer stays
                    // abort if neither bit is set. Example: a mask holding both bits yields
                    // continue.
                    if ((dwAllowableResponses & (int) VideoError.ErrorResponse.ERR_CONTINUE) == (int) VideoError.ErrorResponse.ERR_CONTINUE)
                        _response = VideoError.ErrorResponse.ERR_CONTINUE;
                    else if ((dwAllowableResponses & (int) VideoError.ErrorResponse.ERR_RESTART) == (int) VideoError.ErrorResponse.ERR_RESTART)
                        _response = VideoError.ErrorResponse.ERR_RESTART;
                    }
                else
                    {
                    Action uiAction = () => ShowDialog( ( uint ) dwAllowableResponses, null );

                    if (_uiThreadDispatcher.CheckAccess())
                        uiAction.Invoke();
                    else
                        {
                        _uiThreadDispatcher.BeginInvoke( uiAction, DispatcherPriority.Normal );

                        // Blocks the calling thread until ShowDialog sets the handle after the
                        // dialog closes, so _response is read only after the UI thread has written
                        // it.
                        _waitHandle.WaitOne();
                        }
                    }

                // Set for any system audio problem, muted or not, whatever response was chosen.
                DisableSystemAudio = true;

                break;

            default :
                string redirect = null;

                // Only these error codes get a help redirect; any other code shows the dialog with
                // no redirect action.
                switch (recordingError)
                    {
                    case (int) RECORDING_ERROR.RE_NO_SAMPLES_RECEIVED : redirect = Redirects.NoWebcamSamplesReceived; break;
                    case (int) RECORDING_ERROR.RE_AUDIO_CAPTURE_DENIED : redirect = Redirects.AudioDeviceAccessDenied; break;
                    case (int) RECORDING_ERROR.RE_AUDIO_WRITING_FAILED : redirect = Redirects.MFAudioWriteFailed; break;
                    case (int) RECORDING_ERROR.RE_CANT_INIT_MF_AUDIO_READER : redirect = Redirects.UnableToInitializeAudio; break;
                    case (int) RECORDING_ERROR.RE_CANT_INIT_MF_AUDIO_WRITER : redirect = Redirects.UnableToInitializeAudio; break;
                    case (int) RECORDING_ERROR.RE_CANT_INIT_SYSTEMAUDIO : redirect = Redirects.UnableToInitializeAudio; break;
                    case (int) RECORDING_ERROR.RE_CREATE_SINKWRITER_FAILED : redirect = Redirects.VideoRecordingFailed; break;
                    }

                Action action = () => ShowDialog( ( uint ) dwAllowableResponses, redirect );

                if (_uiThreadDispatcher.CheckAccess())
                    action.Invoke();
                else
                    {
                    _uiThreadDispatcher.BeginInvoke( action, DispatcherPriority.Normal );

                    _waitHandle.WaitOne();
                    }
                
                break;
            }

        return ( int ) _response;
        }

    void ShowDialog ( uint allowableResponses, string redirect )
        {
        Action redirectAction = null;

        if (!string.IsNullOrEmpty( redirect ))
            redirectAction = () => { _redirect.LaunchRedirect( redirect ); };

        var errorDialog = new VideoRecordingErrorDlg (DialogTitle, DialogMessage, allowableResponses, GetParentWindow?.Invoke (), redirectAction, AbortOnRedirect);

        // Only a dialog closed with a true result replaces the answer; cancelling or closing keeps
        // abort.
        if (errorDialog.ShowDialog () == true)
            _response = errorDialog.Response;

        // Signalled even when the dialog was cancelled, which releases a caller blocked in
        // GetResponse.
        _waitHandle.Set();
        }
    }
}
