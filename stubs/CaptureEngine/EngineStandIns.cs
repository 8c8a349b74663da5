// Stand-in for the capture engine's side of the container: registers the stand-ins behind the interfaces that only the engine implements.
using CaptureDotNet;
using CaptureDotNet.ProgressWindow;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.HUD.Panoramic;
using CaptureDotNet.RecorderUI.PreviewWindow;
using CaptureDotNet.RecorderUI.StepCaptureHUD;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.OCR;

namespace CaptureEngine
{
	public static class EngineStandIns
	{
		/// <param name="isRegistered">The registration state the program was given.</param>
		public static void Register(DependencyContainer container, bool isRegistered)
		{
			container.RegisterInstance<ICaptureController>(new CaptureController(isRegistered));
			container.RegisterSingleton<IHotkeyController, HotkeyController>();
			container.RegisterSingleton<IProgressWindowController, ProgressWindowController>();
			container.RegisterSingleton<IRecorderUIController, RecorderUIController>();
			container.RegisterSingleton<ICameraPreviewInterop, CameraPreviewInterop>();
			container.RegisterSingleton<IStepCaptureInterop, StepCaptureInterop>();
			container.RegisterSingleton<ICaptureEngineStatus, CaptureEngineStatus>();
			container.RegisterSingleton<IPanoramicHUDController, PanoramicHUDController>();
			container.RegisterSingleton<IOcr, Ocr>();
		}
	}
}
