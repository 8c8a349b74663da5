// Stand-in for the capture engine's IRecorderUIController: keeps the devices the recording UI hands it, and answers its requests with the recorder's calls back on IRecorderUIInterop.
using CaptureDotNet.Recorder;
using CaptureDotNet.RecorderUI;
using static ObsaDex.DependencyInjection.Dependency;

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
			if (startRecording)
			{
				_paused = false;
				UI.RecorderCountdownBegin();
				UI.RecorderCapture();
			}
		}

		private bool _paused;

		private IRecorderUIInterop UI => DependencyContainer.Resolve<IRecorderUIInterop>();

		public void OnCaptureImage() => UI.RecorderStopped(false);

		public void OnPanoramicCapture() => UI.RecorderStopped(false);

		public void OnRedoSelection() => UI.RecorderStopped(true);

		public void OnCancel()
		{
			var answer = UI.CancelRecording(false, false);
			if (answer == CancelRecordingReturn.Success_Cancel)
				UI.RecorderStopped(false);
			else if (answer == CancelRecordingReturn.Success_Restart)
				UI.RecorderReset();
		}

		public void OnPauseResume()
		{
			_paused = !_paused;
			if (_paused)
				UI.RecorderPaused();
			else
				UI.RecorderCapture();
		}

		public void OnStopRecording() => UI.RecorderStopped(false);

		public System.Windows.Rect RecordingArea { get; private set; }

		public void OnRecordingAreaSelected(System.Windows.Rect recordingArea) => RecordingArea = recordingArea;
	}
}
