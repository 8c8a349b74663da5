// Stand-in for the capture engine's recorder (IRecorderUIController): opens the recording UI with settings filled from the capture settings, answers the UI's requests with the recorder's calls back on IRecorderUIInterop, and tells IRecorderStateListenerInterop of each state move; while the UI is open, its screen-draw hotkey (Ctrl+Shift+D) enters or leaves drawing. Nothing is recorded.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CaptureDotNet;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Recorder;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.HUD.Panoramic;
using CaptureDotNet.Utils;
using ObsaDex.Win32;
using VideoError;
using static ObsaDex.DependencyInjection.Dependency;

namespace CaptureEngine
{
	public class RecorderUIController : IRecorderUIController
	{
		private const int CountdownSeconds = 3;
		private const long LowSpaceBytes = 2L << 30;
		private const long TooLittleSpaceBytes = 200L << 20;
		private const string DrawHotkey = "Ctrl+Shift+D";
		private const int Control = 0x11, Shift = 0x10, KeyD = 0x44;
		private const int KeyWatchMilliseconds = 20;

		private readonly object _lock = new object();
		private RecorderUISettings _settings;
		private Rect _area;
		private bool _recording;
		private bool _paused;
		private bool _cameraFailed;
		private bool _open;
		private Timer _drawHotkeyWatch;
		private bool _drawKeysDown;
		private bool _mutedMicReported;

		/// <summary>Counts the recordings started and ended, so that a countdown left from an ended one captures nothing.</summary>
		private int _take;

		private static IRecorderUIInterop UI => DependencyContainer.Resolve<IRecorderUIInterop>();

		private static IRecorderStateListenerInterop Listener => DependencyContainer.Resolve<IRecorderStateListenerInterop>();

		/// <summary>
		/// Opens the recording UI over the area (in pixels), with the engine's devices and the
		/// capture settings.
		/// </summary>
		internal void Open(CaptureSettings capture, Rect area)
		{
			// The recording UI is open already: another capture waits until it is closed.
			if (_open)
				return;
			_open = true;
			_area = area;
			_cameraFailed = false;
			_settings = new RecorderUISettings
			{
				RegionRect = ScaleUI.ConvertPixelsToPoints(area),
				VideoOnly = capture.CaptureMode == CaptureMode.CaptureModeVideo,
				EnableDeviceAudio = capture.EnableMicrophone,
				MuteMic = !capture.EnableMicrophone,
				AudioDeviceId = EngineStandIns.MicrophoneId,
				AudioDeviceName = EngineStandIns.MicrophoneName,
				ShowSystemAudio = true,
				EnableSystemAudio = capture.EnableSystemAudio,
				MuteSystemAudio = !capture.EnableSystemAudio,
				EnableCamera = capture.EnableWebcam,
				DefaultToCameraOn = capture.StartWebcam,
				CameraDevicePath = EngineStandIns.WebcamPath,
				SelectedWebcamPlacement = capture.SelectedWebcamPlacement,
				PipShape = capture.PipShape,
				IncludeCursor = capture.CaptureCursor,
				CursorHighlightEnabled = capture.CursorHighlightEnabled,
				CursorHighlightColor = Colors.Yellow,
				ClickAnimationEnabled = capture.ClickAnimationEnabled,
				ClickAnimationColor = Colors.Red,
				MultiTrackMode = capture.MultiTrackMode,
				OpenInLocation = capture.OpenInLocation,
				VideoFeatureAvailable = true,
				PanoramicCaptureAvailable = true,
				ShowReadyToRecord = true,
				ShowCountdown = true,
				EnableMicMutedAlert = true,
				EnterExitDrawHotkey = DrawHotkey,
			};
			CheckSpace(_settings);
			_drawHotkeyWatch = new Timer(_ => { WatchDrawHotkey(); WatchMutedMic(); }, null, 0, KeyWatchMilliseconds);
			Listener.OnRecorderInitialized(_settings);
			UI.RecorderInitialized(_settings);
		}

		private void WatchDrawHotkey()
		{
			bool pressed;
			// The timer's ticks may run at once, and the toggle waits for the UI: the press is taken before it.
			lock (_lock)
			{
				var down = EngineStandIns.KeyDown(Control) && EngineStandIns.KeyDown(Shift) && EngineStandIns.KeyDown(KeyD);
				pressed = down && !_drawKeysDown;
				_drawKeysDown = down;
			}
			if (pressed)
				UI.ToggleScreenDraw();
		}

		/// <summary>
		/// The stand-in's microphone always hears something: while a recording runs with it on and muted, that is reported once.
		/// </summary>
		private void WatchMutedMic()
		{
			if (!_recording || _paused || _mutedMicReported || !_settings.EnableDeviceAudio || !_settings.MuteMic || !_settings.EnableMicMutedAlert)
				return;
			_mutedMicReported = true;
			UI.OnMutedMicActivityDetected();
		}


		/// <summary>
		/// The recording would be written to the temporary folder: its drive's free space decides
		/// the space warning.
		/// </summary>
		private static void CheckSpace(RecorderUISettings settings)
		{
			var drive = new DriveInfo(Path.GetPathRoot(Path.GetTempPath()));
			var free = drive.AvailableFreeSpace;
			if (free >= LowSpaceBytes)
				return;
			settings.ShowSpaceMessage = true;
			settings.SpaceIgnorable = free >= TooLittleSpaceBytes;
			settings.SpaceCaption = "Low disk space";
			settings.SpaceMessage = $"Only {free >> 20} MB are free on {drive.Name}, where the recording is written."
				+ (settings.SpaceIgnorable ? " A long recording may not fit." : " That is too little to record.");
		}

		public void OnCameraDeviceChanged(string webcamDevicePath) => _cameraFailed = !IsWebcam(webcamDevicePath);

		/// <summary>
		/// Without a start the engine only sets up the camera. A start records on the engine's own
		/// thread: each device that it doesn't list is an error for the UI to decide on, then the
		/// countdown runs before the capture.
		/// </summary>
		public void OnInitializeRecordingSettings(bool startRecording, string webcamDevicePath, string audioDeviceId)
		{
			if (!startRecording)
			{
				UI.SetCameraAvailable(IsWebcam(webcamDevicePath));
				return;
			}

			DependencyContainer.Resolve<IRemoteMaksingWarning>().ShowWarningIfMaskingRemote();
			int take;
			lock (_lock)
				take = ++_take;
			Task.Run(() => Record(take, webcamDevicePath, audioDeviceId));
		}

		private static bool IsWebcam(string webcamDevicePath) => webcamDevicePath == null || webcamDevicePath == EngineStandIns.WebcamPath;

		private void Record(int take, string webcamDevicePath, string audioDeviceId)
		{
			_cameraFailed = !IsWebcam(webcamDevicePath);
			if (_cameraFailed && !Continue(RECORDING_ERROR.RE_NO_SAMPLES_RECEIVED, "Webcam not available", $"The webcam {webcamDevicePath} is not one of the recorder's devices."))
				return;
			if (!string.IsNullOrEmpty(audioDeviceId) && audioDeviceId != EngineStandIns.MicrophoneId
				&& !Continue(RECORDING_ERROR.RE_CANT_INIT_MF_AUDIO_READER, "Microphone not available", $"The microphone {audioDeviceId} is not one of the recorder's devices."))
				return;

			Listener.OnRecorderCountdownBegin();
			UI.RecorderCountdownBegin();
			if (_settings.ShowCountdown)
				Thread.Sleep(TimeSpan.FromSeconds(CountdownSeconds));

			lock (_lock)
			{
				if (take != _take)
					return;
				_recording = true;
				_paused = false;
				_mutedMicReported = true;
			}
			Listener.OnRecorderCapture();
			UI.RecorderCapture();
			// The recording HUD listens once the UI has moved to it.
			_mutedMicReported = false;
		}

		/// <summary>
		/// The UI decides: recording goes on without the device, or it stops.
		/// </summary>
		private bool Continue(RECORDING_ERROR error, string title, string message)
		{
			var response = UI.DecideResponseToRecorderError((int)error, title, message, (int)(ErrorResponse.ERR_CONTINUE | ErrorResponse.ERR_ABORT));
			if (response == (int)ErrorResponse.ERR_CONTINUE)
				return true;
			Stopped(false);
			return false;
		}

		public void OnCaptureImage() => Stopped(false);

		/// <summary>
		/// The selection is captured as a panoramic capture instead.
		/// </summary>
		public void OnPanoramicCapture()
		{
			Stopped(false);
			((PanoramicHUDController)DependencyContainer.Resolve<IPanoramicHUDController>()).ShowHud(_area);
		}

		public void OnRedoSelection() => Stopped(true);

		public void OnCancel()
		{
			var answer = UI.CancelRecording(_recording, _cameraFailed);
			if (answer == CancelRecordingReturn.Success_Cancel)
				Stopped(false);
			else if (answer == CancelRecordingReturn.Success_Restart)
				Reset();
		}

		public void OnPauseResume()
		{
			_paused = !_paused;
			if (_paused)
			{
				Listener.OnRecorderPaused();
				UI.RecorderPaused();
			}
			else
			{
				Listener.OnRecorderCapture();
				UI.RecorderCapture();
			}
		}

		/// <summary>
		/// The recording is finalized after a stop: the UI shows its finalize message, then, once that is drawn, hears that the recorder stopped.
		/// </summary>
		public void OnStopRecording()
		{
			UI.ShowFinalizeMessage();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => Stopped(false)));
		}

		/// <summary>
		/// The area selected again after a redo (in points): the recording UI opens over it again.
		/// </summary>
		public void OnRecordingAreaSelected(Rect recordingArea)
		{
			_settings.RegionRect = recordingArea;
			ScaleUI.ConvertPointsToPixels(ref recordingArea);
			_area = recordingArea;
			Listener.OnRecorderInitialized(_settings);
			UI.RecorderInitialized(_settings);
		}

		private void Stopped(bool reselecting)
		{
			EndTake();
			if (!reselecting)
			{
				_open = false;
				_drawHotkeyWatch?.Dispose();
				_drawHotkeyWatch = null;
			}
			Listener.OnRecorderStopped(reselecting);
			UI.RecorderStopped(reselecting);
		}

		private void Reset()
		{
			EndTake();
			Listener.OnRecorderReset();
			UI.RecorderReset();
		}

		private void EndTake()
		{
			lock (_lock)
			{
				_take++;
				_recording = false;
			}
		}
	}
}
