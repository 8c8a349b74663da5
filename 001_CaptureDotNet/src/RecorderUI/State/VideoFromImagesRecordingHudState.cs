namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// Recording a video made from images.
	/// </summary>
	public class VideoFromImagesRecordingHudState : RecordingHudState
	{
		public VideoFromImagesRecordingHudState(IRecordingUIContext context) : base(context)
		{
		}

		protected override SnagitRecordingHudViewModel CreateViewModel() => new VideoFromImagesRecordingHudViewModel();

		private protected override void ShowHud(MiniHudViewModel miniHud) => ShowPanel(new VideoFromImagesRecordingHud(), ViewModel);

		protected override RecordingUIState CreateReadyState() => new VideoFromImagesReadyToRecordHudState(Context);

		public override void EnterState()
		{
			base.EnterState();
			Tracker.TrackVideoFromImagesStart();
		}

		public override void RecorderPaused()
		{
			base.RecorderPaused();
			Tracker.TrackVideoFromImagesPause();
		}

		public override void RecorderReset()
		{
			Tracker.TrackVideoFromImagesRestart();
			base.RecorderReset();
		}

		public override void LeaveState()
		{
			Tracker.TrackVideoFromImagesStop();
			base.LeaveState();
		}
	}
}
