/*
 * Declares an object that settles the response to a recorder error, set up through its dialog
 * text, parent window and audio flags. It also declares a factory that builds one from a redirect,
 * with an overload that also takes a UI-thread dispatcher and a wait handle.
 */
using System;
using System.Windows;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Decides the response (a VideoError.ErrorResponse flag) to a recorder error.
	/// </summary>
	public interface IRecorderErrorResponseDecider
	{
		string DialogTitle { get; set; }
		string DialogMessage { get; set; }
		bool AbortOnRedirect { get; set; }
		bool DisableSystemAudio { get; }
		Func<Window> GetParentWindow { get; set; }
		bool IsSystemAudioMuted { get; set; }

		/// <summary>
		/// The allowable-responses value is passed in by the caller alongside the error code.
		/// </summary>
		int GetResponse(int recordingError, int dwAllowableResponses);
	}

	public interface IRecorderErrorResponseDeciderFactory
	{
		IRecorderErrorResponseDecider CreateIRecorderErrorResponseDecider(IRedirect redirect);
		IRecorderErrorResponseDecider CreateIRecorderErrorResposneDecider(IRedirect redirect, IDispatcher uiThreadDispatcher, IEventWaitHandle waitHandle);
	}
}
