using CaptureDotNet.AudioDevices;
using CaptureDotNet.Capture_UI;
using CaptureEngine;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// What the engine tells the library when the program starts.
	/// </summary>
	public class EngineStartTests : ProgramContainer
	{
		[Fact]
		public void EngineStart_TheLibraryListsItsDevices_AndHearsItsGlobalHotkey()
		{
			var container = Start();
			// CaptureHotkeys turns the key into a WPF Key through KeyInterop, which Mono lacks.
			var hotkey = new HeardHotkey();
			container.RegisterInstance<IInteropHotkeyUpdater>(hotkey);

			EngineStandIns.Start(container);

			Assert.Single(container.Resolve<IHardwareDevices>().Webcams);
			// The recording UI finds the microphone by the engine's id for it, and sends that id back.
			var audio = container.Resolve<IAudioDevices>();
			var microphone = Assert.Single(audio.GetAvailableAudioDevices());
			Assert.Equal(microphone.AudioId, audio.GetAudioId(@"\\?\STAND-IN#MICROPHONE"));
			Assert.Equal(@"\\?\stand-in#microphone", audio.GetAudioDeviceId(microphone.AudioId));
			Assert.Equal((0x2C, 0), hotkey.Heard);
		}

		private class HeardHotkey : IInteropHotkeyUpdater
		{
			public (int Key, int Modifier) Heard { get; private set; }

			public void UpdateGlobalHotkey(int key, int modifier) => Heard = (key, modifier);
		}
	}
}
