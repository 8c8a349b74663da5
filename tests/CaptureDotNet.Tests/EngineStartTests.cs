using CaptureDotNet.AudioDevices;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureEngine;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// What the library makes of what the engine tells it when the program starts.
	/// </summary>
	public class EngineStartTests : ProgramContainer
	{
		[Fact]
		public void EngineStart_TheRecordingUIListsItsMicrophone()
		{
			var container = Start();
			// CaptureHotkeys turns the engine's hotkey into a WPF Key through KeyInterop, which Mono doesn't implement.
			container.RegisterInstance<IInteropHotkeyUpdater>(new NoHotkey());

			EngineStandIns.Start(container);

			// The recording UI lists the microphones through its audio controls, as IdleState hands them the devices.
			var audio = container.Resolve<AudioControlsVm>();
			audio.AudioDevices = (IAudioDevices)container.Resolve<IHardwareDevices>();
			Assert.Single(audio.AudioDevicesList);
		}

		private class NoHotkey : IInteropHotkeyUpdater
		{
			public void UpdateGlobalHotkey(int key, int modifier) { }
		}
	}
}
