using System.Windows;
using CaptureDotNet.RecorderUI.ScreenDraw;
using VideoError;
using WPFCommonControls.ViewModels;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// A state that shows a panel in the HUD window over the selection; the HUD is hidden when the
	/// state is left and closed when the recorder goes back to idle.
	/// </summary>
	public abstract class HudState : RecordingUIState
	{
		private ScreenDrawHelper _screenDraw;
		private RecordingAnnotationViewModel _annotation;

		protected HudState(IRecordingUIContext context) : base(context)
		{
			Tracker = new RecordingTrackerHelper(context.Trackerbird);
		}

		protected IRecordingTrackerHelper Tracker { get; }

		protected Rect Area => Context.Settings.RegionRect;

		protected void ShowPanel(FrameworkElement panel, object viewModel)
		{
			if (Context.UIFactory.GetHudWindow() == null)
			{
				Context.UIFactory.CreateHudWindow();
			}

			Context.UIFactory.GetHudWindow().ShowPanel(panel, viewModel, Area, Context.Settings.HudPosition);
		}

		/// <summary>
		/// Screen drawing over the selection, with the panel's annotation view model.
		/// </summary>
		protected void SetUpScreenDraw(RecordingAnnotationViewModel annotation)
		{
			_annotation = annotation;
			_screenDraw = new ScreenDrawHelper(annotation, Context.UIFactory, Tracker, Context.ClickEffects, Context.ThemeUtils, Context.Settings, Context.ScreenDrawHistory);
			_screenDraw.Init(new RectangleViewModel { Rect = Area });

			if (Context.Settings.ScreenDrawActive)
			{
				_screenDraw.ToggleScreenDraw(false);
			}
		}

		public override void ToggleScreenDraw(bool sendTelemetry = true)
		{
			_screenDraw?.ToggleScreenDraw(sendTelemetry);
		}

		public override void LeaveState()
		{
			if (_annotation?.IsScreenDrawActive == true)
			{
				_screenDraw.ToggleScreenDraw(false);
			}

			Context.UIFactory.GetHudWindow()?.Hide();
		}

		/// <summary>
		/// Leaving for idle ends the selection: the webcam preview and the HUD window go.
		/// </summary>
		public override void RecorderStopped(bool reselecting)
		{
			Context.CameraPreviewHelper.ShutDownPreview();
			base.RecorderStopped(reselecting);
			Context.UIFactory.CleanupHudWindow();
		}

		/// <summary>
		/// The user chooses among the allowed responses; a system audio problem with system audio
		/// muted is answered without asking, and either way recording goes on without system audio.
		/// </summary>
		public override int DecideResponseToRecorderError(int recordingError, string title, string message, int dwAllowableResponses)
		{
			var decider = new RecorderErrorResponseDeciderFactory().CreateIRecorderErrorResponseDecider(Context.Redirect);
			decider.DialogTitle = title;
			decider.DialogMessage = message;
			decider.IsSystemAudioMuted = Context.Settings.MuteSystemAudio;
			decider.GetParentWindow = () => Context.UIFactory.GetHudWindow()?.GetWindow();

			var response = decider.GetResponse(recordingError, dwAllowableResponses);

			if (decider.DisableSystemAudio)
			{
				Context.Settings.EnableSystemAudio = false;
			}

			return response;
		}

		public override int HandleRecorderErrorWithoutDecision(int recordingError, string title, string message)
		{
			new VideoRecordingErrorDlg(title, message, (uint)ErrorResponse.ERR_ABORT, Context.UIFactory.GetHudWindow()?.GetWindow(), null, false).ShowDialog();
			return base.HandleRecorderErrorWithoutDecision(recordingError, title, message);
		}
	}
}
