using System.Windows;
using CaptureDotNet.Recorder;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.RecorderUI.PreviewWindow;
using CaptureDotNet.VideoRecorderUI;
using ObsaDex.DependencyInjection;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// Recording (or paused): a frame marks the recorded area, the HUD pauses, stops or cancels,
	/// and a pause sign shows while paused.
	/// </summary>
	public class RecordingHudState : HudState
	{
		private IRecordingWindow _recordingWindow;
		private IPauseNotification _pauseNotification;
		private ProgressWindowVm _finalizeMessage;
		private int _pauseCount;

		public RecordingHudState(IRecordingUIContext context) : base(context)
		{
		}

		protected SnagitRecordingHudViewModel ViewModel { get; private set; }

		protected virtual SnagitRecordingHudViewModel CreateViewModel() => new SnagitRecordingHudViewModel();

		/// <summary>
		/// The recording HUD, bound to the mini HUD model that wraps the recording HUD's model.
		/// </summary>
		private protected virtual void ShowHud(MiniHudViewModel miniHud) => ShowPanel(new RecordingHud(), miniHud);

		/// <summary>
		/// After a reset the selection is ready to record again.
		/// </summary>
		protected virtual RecordingUIState CreateReadyState() => new ReadyToRecordHudState(Context);

		public override void EnterState()
		{
			var settings = Context.Settings;
			var controller = Context.Controller;
			ViewModel = CreateViewModel();
			ViewModel.AudioViewModel = Context.AudioViewModel;
			ViewModel.WebcamEnabled = settings.EnableCamera;
			ViewModel.WebcamActive = Context.CameraPreviewHelper.Previewing;
			ViewModel.PauseToggleHotkeyText = settings.PauseHotkey;
			ViewModel.StopHotkeyText = settings.StopHotkey;
			ViewModel.EnterExitDrawHotkeyText = settings.EnterExitDrawHotkey;
			ViewModel.ClipShape = settings.PipShape;
			ViewModel.PipPlacement = (global::RecorderUI.PipPlacement)settings.SelectedWebcamPlacement;
			ViewModel.EnableMasking = Context.CameraPreviewHelper.EnableMasking;
			ViewModel.EnablePIPMasking = settings.EnablePIPMasking;
			ViewModel.MultiTrackMode = settings.MultiTrackMode;
			ViewModel.OpenInLocation = settings.OpenInLocation;
			ViewModel.PauseRecordingCommand = new RelayCommand(controller.OnPauseResume);
			ViewModel.StopRecordingCommand = new RelayCommand(controller.OnStopRecording);
			ViewModel.CancelRecordingCommand = new RelayCommand(controller.OnCancel);
			ViewModel.ToggleIncludeCursorCommand = new RelayCommand(() => settings.IncludeCursor = !settings.IncludeCursor);
			ViewModel.ToggleScreenDrawCommand = new RelayCommand(() => ToggleScreenDraw());
			Context.MutedMicActivityDetected += OnMutedMicActivityDetected;
			ViewModel.PropertyChanged += OnViewModelPropertyChanged;
			Context.AudioViewModel.PropertyChanged += OnAudioPropertyChanged;
			settings.MuteMic = Context.AudioViewModel.Muted;

			var miniHud = new MiniHudViewModel(ViewModel)
			{
				PauseCommand = ViewModel.PauseRecordingCommand,
				ToggleCameraCommand = new RelayCommand(ToggleCamera),
			};
			ViewModel.MinimizeCommand = new RelayCommand(() => ShowPanel(new SnagitMiniRecordingHud(), miniHud));

			_recordingWindow = Context.UIFactory.CreateRecordingWindow();
			_recordingWindow.ShowAround(Area);
			ShowHud(miniHud);
			SetUpScreenDraw(ViewModel.Annotation);
			WatchPreview();
			Context.AudioViewModel.Capturing();

			if (settings.IncludeCursor)
			{
				Tracker.TrackRecordingWithCursor();
			}
		}

		public override void LeaveState()
		{
			Context.MutedMicActivityDetected -= OnMutedMicActivityDetected;
			ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
			Context.AudioViewModel.PropertyChanged -= OnAudioPropertyChanged;
			_pauseNotification?.Close();
			_finalizeMessage?.Close();
			_recordingWindow.Close();
			Tracker.TrackRecordingPauses(_pauseCount);
			base.LeaveState();
		}

		/// <summary>
		/// The webcam shape and place chosen in the HUD's popup move the preview while recording.
		/// </summary>
		private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(SnagitRecordingHudViewModel.ClipShape))
			{
				ShapeWebcam(ViewModel.ClipShape);
			}
			else if (e.PropertyName == nameof(SnagitRecordingHudViewModel.PipPlacement))
			{
				PlaceWebcam((WebcamPlacement)ViewModel.PipPlacement);
			}
		}

		/// <summary>
		/// The microphone muted or unmuted in the HUD: the engine reads it from the settings.
		/// </summary>
		private void OnAudioPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(AudioControlsVm.Muted))
			{
				Context.Settings.MuteMic = Context.AudioViewModel.Muted;
			}
		}

		private void OnMutedMicActivityDetected(object sender, System.EventArgs e)
		{
			ViewModel.DisplayMicMutedAlert = Context.Settings.EnableMicMutedAlert;
		}

		/// <summary>
		/// The mini HUD's camera button shows or hides the webcam preview.
		/// </summary>
		private void ToggleCamera()
		{
			var preview = Context.CameraPreviewHelper;
			if (preview.Previewing)
			{
				preview.HidePreview();
			}
			else if (Context.Settings.CameraDevicePath != null)
			{
				preview.Setup(Context.Settings.CameraDevicePath, Context.GetSelectedAudioDeviceId(), Dependency.DependencyContainer.Resolve<ICameraPreviewInterop>());
				preview.ShowPreview(Area);
				preview.MakeChild(Context.UIFactory.GetHudWindow()?.GetWindow());
			}

			ViewModel.WebcamActive = preview.Previewing;
		}

		public override void RecorderPaused()
		{
			_pauseCount++;
			_pauseNotification = _pauseNotification ?? Context.UIFactory.CreatePauseNotification();
			_pauseNotification.ShowOver(Area);
			Context.AudioViewModel.Paused();
		}

		/// <summary>
		/// Capturing again after a pause.
		/// </summary>
		public override void RecorderCapture()
		{
			_pauseNotification?.Close();
			_pauseNotification = null;
			Context.AudioViewModel.Capturing();
		}

		/// <summary>
		/// After a restart the microphone can be chosen again and its meter runs, as when the UI opened.
		/// </summary>
		public override void RecorderReset()
		{
			Context.AudioViewModel.Initialized();
			Context.ChangeState(CreateReadyState());
		}

		/// <summary>
		/// A live recording is cancelled (or restarted) only when the user confirms.
		/// </summary>
		public override CancelRecordingReturn CancelRecording(bool bShowRestartButton, bool bCameraError)
		{
			IConfirmCancelVm confirm = new ConfirmCancel(new VideoRecorderBoundaries { RecordingAreaScaled = Area });
			if (!confirm.ConfirmCancelRecording(bShowRestartButton, bCameraError))
			{
				return CancelRecordingReturn.Cancel_Declined;
			}

			return confirm.CancelReason == ConfirmCancel.CancelType.Retry ? CancelRecordingReturn.Success_Restart : CancelRecordingReturn.Success_Cancel;
		}

		/// <summary>
		/// The recording is stopped and being saved: a message over the area until the state is left.
		/// </summary>
		public override void ShowFinalizeMessage()
		{
			if (_finalizeMessage == null)
			{
				_finalizeMessage = new ProgressWindowVm(new VideoRecorderBoundaries { RecordingAreaScaled = Area });
				new VideoRecorderUI.ProgressWindow(_finalizeMessage);
			}

			_finalizeMessage.ShowProgressWindow();
		}
	}
}
