/*
 * Declares the engine's calls into the recording UI: recorder lifecycle notifications, cancel and
 * error dialogs whose answers go back to the engine, and toggles for camera availability, screen
 * drawing and muted-microphone activity.
 */
using CaptureDotNet.Recorder;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// The engine's calls on the recording UI; each goes to the UI's current state.
	/// </summary>
	[GenerateInteropInterface]
	public interface IRecorderUIInterop
	{
		void RecorderInitialized(RecorderUISettings settings);
		void RecorderStopped(bool reselecting);
		void RecorderPaused();
		void RecorderCapture();
		void RecorderCountdownBegin();
		void RecorderCountdownRestart();
		void RecorderReset();
		/// <summary>
		/// The answer tells the engine whether the recording was canceled, restarted, or the cancel
		/// was declined.
		/// </summary>
		CancelRecordingReturn CancelRecording(bool bShowRestartButton, bool bCameraError);
		int DecideResponseToRecorderError(int recordingError, string title, string message, int dwAllowableResponses);
		int HandleRecorderErrorWithoutDecision(int recordingError, string title, string message);
		void SetAllExpectedStreamsReceivingSamples();
		void ShowFinalizeMessage();
		void SetCameraAvailable(bool available);
		void ToggleScreenDraw(bool sendTelemetry = true);
		void OnMutedMicActivityDetected();
	}
}
