/*
 * Sets up the panel shown just before recording. The view model is filled from the context's
 * settings, then the panel is shown, then screen drawing and the webcam preview are wired to it.
 * User changes in the panel flow back into the settings and the preview through a property-changed
 * handler. StartRecording copies the final choices into the settings and asks the controller to
 * initialise the recording. The engine then calls back to begin the countdown and, on capture, to
 * switch to the recording state. The virtual factory methods let a subclass swap the view model,
 * the panel and the state that follows.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using CaptureDotNet.RecorderUI.PreviewWindow;
using CaptureDotNet.VideoRecorderUI;
using CaptureDotNet.VideoRecorderUI.Countdown;
using ObsaDex.DependencyInjection;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// Ready to record the selection: microphone, system audio, webcam and cursor are set up, and
	/// the recording starts from the panel (or at once when the settings skip this panel).
	/// </summary>
	public class ReadyToRecordHudState : HudState
	{
		/// <summary>
		/// Created afresh on every EnterState; LeaveState assumes EnterState has run.
		/// </summary>
		private ReadyToRecordHudViewModel _viewModel;
		/// <summary>
		/// Null whenever no countdown window is open.
		/// </summary>
		private VideoRecorderCountdownVm _countdown;

		public ReadyToRecordHudState(IRecordingUIContext context) : base(context)
		{
		}

		protected virtual ReadyToRecordHudViewModel CreateViewModel()
			=> new ReadyToRecordHudViewModel(new global::RecorderUI.ConfirmSelectionViewModel(), Context.HardwareDevices);

		protected virtual FrameworkElement CreatePanel() => new ReadyToRecordHud();

		/// <summary>
		/// The recording state that follows this one once the recorder captures.
		/// </summary>
		protected virtual RecordingUIState CreateRecordingState() => new RecordingHudState(Context);

		public override void EnterState()
		{
			var settings = Context.Settings;
			_viewModel = CreateViewModel();
			_viewModel.AudioViewModel = Context.AudioViewModel;
			// Prefers the webcam saved in the settings and falls back to the first one listed. The
			// result is null when there are no webcams.
			_viewModel.SelectedWebcam = _viewModel.Webcams?.FirstOrDefault(webcam => webcam.DevicePath == settings.CameraDevicePath)
				?? _viewModel.Webcams?.FirstOrDefault();
			_viewModel.WebcamEnabled = settings.EnableCamera;
			// The webcam starts on only when it is enabled and the settings default to camera on.
			_viewModel.WebcamActive = settings.EnableCamera && settings.DefaultToCameraOn;
			// The two placement enums are converted by numeric value, so their members must line
			// up.
			_viewModel.PipPlacement = (global::RecorderUI.PipPlacement)settings.SelectedWebcamPlacement;
			_viewModel.ClipShape = settings.PipShape;
			_viewModel.EnterExitDrawHotkeyText = settings.EnterExitDrawHotkey;
			_viewModel.ScreenDrawFadeDelay = settings.ScreenDrawFadeDelay;
			_viewModel.EnableCountdown = settings.ShowCountdown;
			_viewModel.EnablePIPMasking = settings.EnablePIPMasking;
			_viewModel.MultiTrackMode = settings.MultiTrackMode;
			_viewModel.OpenInLocation = settings.OpenInLocation;
			_viewModel.StartRecordingCommand = new RelayCommand(StartRecording);
			_viewModel.CaptureImageCommand = new RelayCommand(Context.Controller.OnCaptureImage);
			_viewModel.RedoCommand = new RelayCommand(Context.Controller.OnRedoSelection);
			_viewModel.CancelCommand = new RelayCommand(Context.Controller.OnCancel);
			_viewModel.WebcamChangedCommand = new RelayCommand(WebcamChanged);
			_viewModel.ToggleScreenDrawCommand = new RelayCommand(() => ToggleScreenDraw());
			// Subscribed after the initial values are set, so those assignments do not trigger
			// WebcamChanged or write back to the settings.
			_viewModel.PropertyChanged += OnViewModelPropertyChanged;

			// ShowPanel creates the HUD window if needed. The next two steps rely on it, since the
			// click-effect owner and the preview's parent are both taken from that window.
			ShowPanel(CreatePanel(), _viewModel);
			SetUpScreenDraw(_viewModel.Annotation);
			WatchPreview();
			// Called once directly, because the initial webcam values were set before the handler
			// was attached.
			WebcamChanged();

			// Either setting skips waiting for the user, and recording begins as soon as the panel
			// is up.
			if (settings.AutoStartRecording || !settings.ShowReadyToRecord)
			{
				StartRecording();
			}
		}

		public override void LeaveState()
		{
			// Unhooked first, so that tearing down the preview in base.LeaveState cannot feed
			// changes back into the settings.
			_viewModel.PropertyChanged -= OnViewModelPropertyChanged;
			CloseCountdown();
			base.LeaveState();
		}

		private void StartRecording()
		{
			// The panel's choices are copied into the settings before the controller call so that
			// the engine reads them.
			Context.Settings.ShowCountdown = _viewModel.EnableCountdown;
			Context.Settings.IncludeCursor = _viewModel.Annotation.IncludeCursor;
			Context.Settings.MuteMic = Context.AudioViewModel.Muted;
			// A null path when the webcam is off records without a camera even if one is selected.
			var webcamDevicePath = _viewModel.WebcamActive ? Context.GetSelectedVideoDevicePath() : null;
			Context.Controller.OnInitializeRecordingSettings(true, webcamDevicePath, Context.GetSelectedAudioDeviceId());
		}

		/// <summary>
		/// Shows the chosen webcam's preview over the selection, or hides it when the webcam is off.
		/// </summary>
		private void WebcamChanged()
		{
			var settings = Context.Settings;
			var preview = Context.CameraPreviewHelper;
			// Stored even when the preview is about to be hidden; it is null when no webcam is
			// selected.
			settings.CameraDevicePath = _viewModel.SelectedWebcam?.DevicePath;

			if (!_viewModel.WebcamActive || settings.CameraDevicePath == null)
			{
				preview.HidePreview();
				return;
			}

			// The order matters: set up, show over the area, attach to the HUD window so it stacks
			// with it, then apply the saved placement and shape.
			preview.Setup(settings.CameraDevicePath, Context.GetSelectedAudioDeviceId(), Dependency.DependencyContainer.Resolve<ICameraPreviewInterop>());
			preview.ShowPreview(Area);
			preview.MakeChild(Context.UIFactory.GetHudWindow()?.GetWindow());
			preview.UpdateWebcamPlacement(settings.SelectedWebcamPlacement, Area);
			preview.SetClipShape(settings.PipShape, Area);
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var settings = Context.Settings;
			// Property names not listed here are ignored.
			switch (e.PropertyName)
			{
				case nameof(ReadyToRecordHudViewModel.SelectedWebcam):
				case nameof(ReadyToRecordHudViewModel.WebcamActive):
					WebcamChanged();
					break;
				case nameof(ReadyToRecordHudViewModel.ClipShape):
					ShapeWebcam(_viewModel.ClipShape);
					// Reads the shape back from the settings, which ShapeWebcam has just updated.
					Tracker.TrackPipShapeUsed(settings.PipShape);
					break;
				case nameof(ReadyToRecordHudViewModel.PipPlacement):
					PlaceWebcam((WebcamPlacement)_viewModel.PipPlacement);
					break;
				case nameof(ReadyToRecordHudViewModel.EnablePIPMasking):
					// The chained assignment gives the preview and the settings the same value.
					settings.EnablePIPMasking = Context.CameraPreviewHelper.EnableMasking = _viewModel.EnablePIPMasking;
					break;
				case nameof(ReadyToRecordHudViewModel.MultiTrackMode):
					settings.MultiTrackMode = _viewModel.MultiTrackMode;
					break;
				case nameof(ReadyToRecordHudViewModel.OpenInLocation):
					settings.OpenInLocation = _viewModel.OpenInLocation;
					break;
			}
		}

		/// <summary>
		/// The countdown over the area, where the settings ask for one.
		/// </summary>
		public override void RecorderCountdownBegin()
		{
			// The audio controls are told of the countdown even when no countdown window is shown.
			Context.AudioViewModel.Countdown();

			// The null check keeps a repeated begin from opening a second countdown window.
			if (Context.Settings.ShowCountdown && _countdown == null)
			{
				_countdown = new VideoRecorderCountdownVm(new VideoRecorderBoundaries { RecordingAreaScaled = Area });
				// The view is not kept here; it is ended and closed later through _countdown.
				new VideoRecorderCountdown(_countdown);
				_countdown.CountdownBegin();
			}
		}

		/// <summary>
		/// The recorder captures: the recording has started.
		/// </summary>
		public override void RecorderCapture()
		{
			// The countdown is closed before the recording state is entered.
			CloseCountdown();
			Context.ChangeState(CreateRecordingState());
		}

		/// <summary>
		/// This can run more than once. After the first run _countdown is null, so the later calls
		/// in LeaveState do nothing.
		/// </summary>
		private void CloseCountdown()
		{
			_countdown?.CountdownEnd();
			_countdown?.Close();
			_countdown = null;
		}
	}
}
