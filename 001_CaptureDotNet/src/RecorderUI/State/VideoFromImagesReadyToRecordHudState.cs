using System.Windows;

namespace CaptureDotNet.RecorderUI.State
{
	/// <summary>
	/// Ready to record a video made from images.
	/// </summary>
	public class VideoFromImagesReadyToRecordHudState : ReadyToRecordHudState
	{
		public VideoFromImagesReadyToRecordHudState(IRecordingUIContext context) : base(context)
		{
		}

		protected override ReadyToRecordHudViewModel CreateViewModel()
			=> new VideoFromImagesReadyToRecordHudViewModel(new global::RecorderUI.ConfirmSelectionViewModel(), Context.HardwareDevices);

		protected override FrameworkElement CreatePanel() => new VideoFromImagesReadyToRecordHud();

		protected override RecordingUIState CreateRecordingState() => new VideoFromImagesRecordingHudState(Context);
	}
}
