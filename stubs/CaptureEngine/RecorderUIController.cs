// Stand-in for the capture engine's IRecorderUIController: keeps the devices the recording UI hands it.
using CaptureDotNet.RecorderUI;

namespace CaptureEngine
{
	public class RecorderUIController : IRecorderUIController
	{
		public string WebcamDevicePath { get; private set; }

		public string AudioDeviceId { get; private set; }

		public void OnCameraDeviceChanged(string webcamDevicePath) => WebcamDevicePath = webcamDevicePath;

		public void OnInitializeRecordingSettings(bool startRecording, string webcamDevicePath, string audioDeviceId)
		{
			WebcamDevicePath = webcamDevicePath;
			AudioDeviceId = audioDeviceId;
		}
	}
}
