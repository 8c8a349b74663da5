using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.RecorderUI.StepCaptureHUD;
using CaptureDotNet.VideoRecorderUI;
using CaptureDotNet.VideoRecorderUI.Frame;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Creates the recording UI's windows; the HUD window is kept until CleanupHudWindow.
	/// </summary>
	public class UIFactory : IUIFactory
	{
		private HudWindow _hudWindow;

		public IRecordingWindow CreateRecordingWindow() => new VideoRecorderFrame(new VideoRecorderFrameVm(new VideoRecorderBoundaries()));

		public IPauseNotification CreatePauseNotification() => new PauseNotification();

		public void CreateHudWindow(bool enableMasking = false)
		{
			CleanupHudWindow();
			_hudWindow = new HudWindow(enableMasking);
		}

		public IHudWindow GetHudWindow() => _hudWindow;

		public IScreenDrawWindow CreateScreenDrawWindow() => new ScreenDrawWindow();

		public IStepCaptureHudWindow CreateStepCaptureHudWindow() => new StepCaptureHudWindow();

		public void CleanupHudWindow()
		{
			_hudWindow?.Close();
			_hudWindow = null;
		}
	}
}
