using System.Linq;
using CaptureDotNet.AudioDevices;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.RecorderUI.AudioControls;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The recording UI's microphone: the one the engine names by its id is selected, and the
	/// engine's id of the selection is what goes back.
	/// </summary>
	public class RecorderAudioDeviceTests : ProgramContainer
	{
		[Fact]
		public void EngineNamedMicrophone_IsSelected_AndItsEngineIdGoesBack()
		{
			var container = Start();
			container.Resolve<IHardwareDevicesInterop>().UpdateMicrophones(new HwDeviceInfoList
			{
				Devices = new[] { "mic0", "mic1", "mic2" }.Select(path => new HardwareDeviceInfo { DevicePath = path, DisplayName = path, Availability = path == "mic1" ? AvailabilityStatus.Unavailable : AvailabilityStatus.Available }).ToList()
			});
			var audio = container.Resolve<AudioControlsVm>();
			audio.AudioDevices = container.Resolve<IHardwareDevices>() as IAudioDevices;

			var audioId = audio.AudioDevices.GetAudioId("MIC2");
			audio.SelectedAudioDevice = audio.AudioDevicesList.First(d => d.AudioId == audioId);

			Assert.Equal("mic2", audio.SelectedAudioDevice.Name);
			Assert.Equal("mic2", audio.AudioDevices.GetAudioDeviceId(audio.SelectedAudioDeviceId));
			Assert.Equal(-1, audio.AudioDevices.GetAudioId("gone"));
		}
	}
}
