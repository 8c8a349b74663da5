using System.Windows;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// The engine's side of the recording UI.
    /// </summary>
    [GenerateInteropController]
    public interface IRecorderUIController
    {
        void OnCameraDeviceChanged(string webcamDevicePath);
        void OnInitializeRecordingSettings(bool startRecording, string webcamDevicePath, string audioDeviceId);
        void OnCaptureImage();
        void OnPanoramicCapture();
        void OnRedoSelection();
        void OnCancel();
        void OnPauseResume();
        void OnStopRecording();
        /// <summary>
        /// The area that the user selected again after a redo, in WPF units as RegionRect.
        /// </summary>
        void OnRecordingAreaSelected(Rect recordingArea);
    }
}
