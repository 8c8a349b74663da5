using System;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Recorder state changes, raised for .NET listeners.
	/// </summary>
	public interface IRecorderStateListener
	{
		event EventHandler<RecorderInitialzedEventArgs> RecorderInitialized;
		event EventHandler<RecorderStoppedEventArgs> RecorderStopped;
		event EventHandler RecorderPaused;
		event EventHandler RecorderCapture;
		event EventHandler RecorderCountdownBegin;
		event EventHandler RecorderReset;
	}

	/// <summary>
	/// The engine's calls that tell the listener about recorder state changes.
	/// </summary>
	[CodeGeneration.GenerateInteropInterface]
	public interface IRecorderStateListenerInterop
	{
		void OnRecorderInitialized(RecorderUISettings settings);
		void OnRecorderStopped(bool reselecting);
		void OnRecorderPaused();
		void OnRecorderCapture();
		void OnRecorderCountdownBegin();
		void OnRecorderReset();
	}
}
