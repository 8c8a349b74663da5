/*
 * Takes every call from the recording engine, moves it onto the UI thread and hands it to the
 * current state object, which does the work and may replace itself through ChangeState. It starts
 * in IdleState and holds the services and the RecorderUISettings that every state reads and writes
 * through it. The dispatcher is fixed when the object is built. Calls already on the UI thread run
 * at once. Calls from other threads block until the UI thread has finished them, so states can
 * return values to the engine.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.Recorder;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.RecorderUI.PreviewWindow;
using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.RecorderUI.State;
using CaptureDotNet.Utils;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.ToolThemes;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// The recording UI: takes the engine's calls on the UI thread and hands each to the current
	/// state, which changes through ChangeState.
	/// </summary>
	public class RecordingUIContext : IRecorderUIInterop, IRecordingUIContext
	{
		/// <summary>
		/// Uses the application's dispatcher when there is one. Otherwise it uses the dispatcher of
		/// the thread that builds this object, so in that case the object must be built on the UI
		/// thread.
		/// </summary>
		private readonly Dispatcher _dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
		private readonly IScreenCapturing _screenCapturing;

		public RecordingUIContext(IRecorderUIController controller, AudioControlsVm audioViewModel, ICameraPreviewHelper cameraPreviewHelper,
			IHardwareDevices hardwareDevices, ITrackerbirdController trackerbird, IRedirect redirect, IMessageBoxFactory messageBoxFactory,
			IUIFactory uiFactory, IMinimalToolThemeUtils themeUtils, IClickEffects clickEffects, IFeatureSwitch features,
			IScreenDrawAnnotationHistory screenDrawHistory, IScreenCapturing screenCapturing)
		{
			Controller = controller;
			AudioViewModel = audioViewModel;
			CameraPreviewHelper = cameraPreviewHelper;
			HardwareDevices = hardwareDevices;
			Trackerbird = trackerbird;
			Redirect = redirect;
			MessageBoxFactory = messageBoxFactory;
			UIFactory = uiFactory;
			ThemeUtils = themeUtils;
			ClickEffects = clickEffects;
			Features = features;
			ScreenDrawHistory = screenDrawHistory;
			_screenCapturing = screenCapturing;
			// The first state is assigned directly, so IdleState's EnterState is not run here and
			// no LeaveState precedes it.
			State = new IdleState(this);
		}

		public RecordingUIState State { get; private set; }

		public IRecorderUIController Controller { get; }
		public AudioControlsVm AudioViewModel { get; }
		/// <summary>
		/// A default instance until IdleState replaces it with the settings the engine passes to
		/// RecorderInitialized.
		/// </summary>
		public RecorderUISettings Settings { get; set; } = new RecorderUISettings();
		public ICameraPreviewHelper CameraPreviewHelper { get; }
		public IHardwareDevices HardwareDevices { get; }
		public ITrackerbirdController Trackerbird { get; }
		public IRedirect Redirect { get; }
		public IMessageBoxFactory MessageBoxFactory { get; }
		public IUIFactory UIFactory { get; set; }
		public IMinimalToolThemeUtils ThemeUtils { get; }
		public IClickEffects ClickEffects { get; }
		public IFeatureSwitch Features { get; }
		public IScreenDrawAnnotationHistory ScreenDrawHistory { get; }
		/// <summary>
		/// Captures the desktop on every read; nothing is cached.
		/// </summary>
		public BitmapSource DesktopBitmapSource => _screenCapturing.GetDesktopBitmapSource();

		public event EventHandler MutedMicActivityDetected;

		/// <summary>
		/// The old state leaves before the new one is stored and entered, so its windows and event
		/// handlers are gone before the new state shows its own. A state may call this from inside
		/// its own handler, as IdleState does from RecorderInitialized.
		/// </summary>
		public void ChangeState(RecordingUIState state)
		{
			State.LeaveState();
			State = state;
			State.EnterState();
		}

		/// <summary>
		/// The engine's id of the selected audio device, or the one the settings name when none is selected.
		/// </summary>
		public string GetSelectedAudioDeviceId()
		{
			// The view model reports -1 for no selection, and a missing view model is treated the
			// same way.
			var id = AudioViewModel?.SelectedAudioDeviceId ?? -1;
			// For example, selection 2 is looked up as AudioDevices.GetAudioDeviceId(2), while -1
			// falls back to Settings.AudioDeviceId.
			return id < 0 ? Settings.AudioDeviceId : AudioViewModel.AudioDevices.GetAudioDeviceId(id);
		}

		/// <summary>
		/// Only the settings hold this; ReadyToRecordHudState writes it whenever the chosen webcam
		/// changes.
		/// </summary>
		public string GetSelectedVideoDevicePath() => Settings.CameraDevicePath;

		/// <summary>
		/// The engine's call when the muted microphone hears something; the recording HUD shows its alert.
		/// </summary>
		public void OnMutedMicActivityDetected() => OnUIThread(() => MutedMicActivityDetected?.Invoke(this, EventArgs.Empty));

		public void RecorderInitialized(RecorderUISettings settings) => OnUIThread(() => State.RecorderInitialized(settings));
		public void RecorderStopped(bool reselecting) => OnUIThread(() => State.RecorderStopped(reselecting));
		public void RecorderPaused() => OnUIThread(() => State.RecorderPaused());
		public void RecorderCapture() => OnUIThread(() => State.RecorderCapture());
		public void RecorderCountdownBegin() => OnUIThread(() => State.RecorderCountdownBegin());
		public void RecorderCountdownRestart() => OnUIThread(() => State.RecorderCountdownRestart());
		public void RecorderReset() => OnUIThread(() => State.RecorderReset());
		/// <summary>
		/// The state's answer travels back through the dispatcher to the engine's thread.
		/// </summary>
		public CancelRecordingReturn CancelRecording(bool bShowRestartButton, bool bCameraError) => OnUIThread(() => State.CancelRecording(bShowRestartButton, bCameraError));

		/// <summary>
		/// Called on the engine's thread: the error decider shows its dialog on the UI thread and waits for it.
		/// </summary>
		public int DecideResponseToRecorderError(int recordingError, string title, string message, int dwAllowableResponses)
			=> State.DecideResponseToRecorderError(recordingError, title, message, dwAllowableResponses);

		/// <summary>
		/// Unlike the decision call above, this one is marshalled, so the state's dialog opens on
		/// the UI thread while the engine waits.
		/// </summary>
		public int HandleRecorderErrorWithoutDecision(int recordingError, string title, string message)
			=> OnUIThread(() => State.HandleRecorderErrorWithoutDecision(recordingError, title, message));

		public void SetAllExpectedStreamsReceivingSamples() => OnUIThread(() => State.SetAllExpectedStreamsReceivingSamples());
		public void ShowFinalizeMessage() => OnUIThread(() => State.ShowFinalizeMessage());
		public void SetCameraAvailable(bool available) => OnUIThread(() => State.SetCameraAvailable(available));
		public void ToggleScreenDraw(bool sendTelemetry = true) => OnUIThread(() => State.ToggleScreenDraw(sendTelemetry));

		/// <summary>
		/// Wraps the action as a function returning true so that both kinds of call share one
		/// marshalling path.
		/// </summary>
		private void OnUIThread(Action call) => OnUIThread(() => { call(); return true; });

		/// <summary>
		/// On the UI thread the call runs directly rather than queuing behind itself. From any
		/// other thread, Invoke at Send priority runs it ahead of other queued work and blocks
		/// until it returns, and its object result is cast back to T.
		/// </summary>
		private T OnUIThread<T>(Func<T> call) => _dispatcher.CheckAccess() ? call() : (T)_dispatcher.Invoke(DispatcherPriority.Send, call);
	}
}
