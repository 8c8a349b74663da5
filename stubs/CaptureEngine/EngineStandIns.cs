// Stand-in for the capture engine's side of the container and its start: registers the stand-ins behind the interfaces that only the engine implements, then hands the library the engine's devices (one stand-in webcam, one stand-in microphone) and its global capture hotkey (Print Screen).
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CaptureDotNet;
using CaptureDotNet.Capture_UI;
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
		internal const string WebcamPath = @"\\?\stand-in#webcam";

		/// <summary>The engine names a microphone by its device path.</summary>
		internal const string MicrophoneId = @"\\?\stand-in#microphone";

		internal const string MicrophoneName = "Stand-in microphone";

		private const int PrintScreen = 0x2C;

		public static void Register(DependencyContainer container)
		{
			container.RegisterInstance<ICaptureController>(new CaptureController());
			container.RegisterSingleton<IHotkeyController, HotkeyController>();
			container.RegisterSingleton<IProgressWindowController, ProgressWindowController>();
			container.RegisterSingleton<IRecorderUIController, RecorderUIController>();
			container.RegisterSingleton<ICameraPreviewInterop, CameraPreviewInterop>();
			container.RegisterSingleton<IStepCaptureInterop, StepCaptureInterop>();
			container.RegisterSingleton<IPanoramicHUDController, PanoramicHUDController>();
			container.RegisterSingleton<IOcr, Ocr>();
		}

		/// <summary>
		/// What the engine tells the library when it starts: its devices, then its global capture
		/// hotkey, which it holds under the empty id as the library's global hotkey is saved.
		/// </summary>
		public static void Start(DependencyContainer container)
		{
			var devices = container.Resolve<IHardwareDevicesInterop>();
			devices.UpdateWebcams(List(new HardwareDeviceInfo { DisplayName = "Stand-in webcam", DevicePath = WebcamPath }));
			devices.UpdateMicrophones(List(new HardwareDeviceInfo { DisplayName = MicrophoneName, DevicePath = MicrophoneId }));

			container.Resolve<IHotkeyController>().SaveHotkey(PrintScreen, 0, string.Empty);
			container.Resolve<IInteropHotkeyUpdater>().UpdateGlobalHotkey(PrintScreen, 0);
		}

		/// <summary>Whether the key (or mouse button) is held down now.</summary>
		internal static bool KeyDown(int virtualKey) => (GetAsyncKeyState(virtualKey) & 0x8000) != 0;

		[DllImport("user32.dll")]
		private static extern short GetAsyncKeyState(int virtualKey);

		private static HwDeviceInfoList List(HardwareDeviceInfo device) =>
			new HwDeviceInfoList { Devices = new List<HardwareDeviceInfo> { device } };
	}
}
