using System;
using System.Windows;
using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.Utils;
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
			_screenDraw.WindowVisibilityChanged += OnScreenDrawToggled;
			var area = new RectangleViewModel { Rect = Area };
			_screenDraw.Init(area);

			var clickEffects = Context.ClickEffects;
			clickEffects.RecordingArea = area;
			clickEffects.EffectColor = Context.Settings.ClickAnimationColor;
			clickEffects.EffectOwner = Context.UIFactory.GetHudWindow()?.GetWindow();

			if (Context.Settings.ScreenDrawActive)
			{
				_screenDraw.ToggleScreenDraw(false);
			}
			else if (annotation.IncludeCursor)
			{
				if (annotation.HighlightCursor)
				{
					_screenDraw.ShowCursorHighlight();
				}

				if (annotation.AnimateClicks)
				{
					clickEffects.Start();
				}
			}
		}

		/// <summary>
		/// While drawing, the draw tool bar and the HUD are stacked above the drawing overlay, so that
		/// they stay in reach; after drawing the HUD goes back above the webcam preview.
		/// </summary>
		private void OnScreenDrawToggled(object sender, EventArgs e)
		{
			var hud = Context.UIFactory.GetHudWindow()?.GetWindow();
			if (hud == null)
			{
				return;
			}

			if (_annotation.IsScreenDrawActive)
			{
				WindowHelper.StackWindows(_screenDraw.ScreenDrawWindow, _screenDraw.ScreenDrawHud, hud);
				return;
			}

			hud.Owner = null;
			if (Context.CameraPreviewHelper.Previewing)
			{
				Context.CameraPreviewHelper.MakeChild(hud);
			}
		}

		/// <summary>
		/// Follows the user's swaps, drags and resizes of the webcam preview until the state is left.
		/// </summary>
		protected void WatchPreview()
		{
			var preview = Context.CameraPreviewHelper;
			preview.FullScreenToggled += OnFullScreenToggled;
			preview.PipWindowDragged += OnPipWindowDragged;
			preview.PipPreviewWindowResized += OnPipPreviewWindowResized;
		}

		/// <summary>
		/// The webcam preview goes to this place, and the settings keep it.
		/// </summary>
		protected void PlaceWebcam(WebcamPlacement placement)
		{
			Context.Settings.SelectedWebcamPlacement = placement;
			Context.CameraPreviewHelper.UpdateWebcamPlacement(placement, Area);
		}

		/// <summary>
		/// The webcam preview takes this shape, and the settings keep it.
		/// </summary>
		protected void ShapeWebcam(PreviewClipShape shape)
		{
			Context.Settings.PipShape = shape;
			Context.CameraPreviewHelper.SetClipShape(shape, Area);
		}

		/// <summary>
		/// The swap button moves the preview between full screen and its last corner.
		/// </summary>
		private void OnFullScreenToggled(object sender, EventArgs e)
		{
			var preview = Context.CameraPreviewHelper;
			var placement = preview.SelectedWebcamPlacement == WebcamPlacement.Fullscreen ? preview.LastPipPlacement : WebcamPlacement.Fullscreen;
			PlaceWebcam(placement);

			if (placement == WebcamPlacement.Fullscreen)
			{
				Tracker.TrackFullscreenUsed();
			}
		}

		private void OnPipWindowDragged(object sender, EventArgs e)
		{
			Context.Settings.SelectedWebcamPlacement = Context.CameraPreviewHelper.SelectedWebcamPlacement;
			Tracker.TrackPipMoved();
		}

		private void OnPipPreviewWindowResized(object sender, EventArgs e) => Tracker.TrackPipResized();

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

			_screenDraw?.ScreenDrawWindow?.Close();
			_screenDraw?.ScreenDrawHud?.Close();
			Context.ClickEffects.Stop();
			CursorHighlight.GetCursorHighlight().Close();

			var preview = Context.CameraPreviewHelper;
			preview.FullScreenToggled -= OnFullScreenToggled;
			preview.PipWindowDragged -= OnPipWindowDragged;
			preview.PipPreviewWindowResized -= OnPipPreviewWindowResized;
			Context.UIFactory.GetHudWindow()?.Hide();
		}

		/// <summary>
		/// Leaving for idle, or for reselecting the area, ends the selection: the webcam preview and
		/// the HUD window go.
		/// </summary>
		public override void RecorderStopped(bool reselecting)
		{
			Context.CameraPreviewHelper.ShutDownPreview();
			if (reselecting)
			{
				Context.ChangeState(new ReselectState(Context));
			}
			else
			{
				base.RecorderStopped(reselecting);
			}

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
