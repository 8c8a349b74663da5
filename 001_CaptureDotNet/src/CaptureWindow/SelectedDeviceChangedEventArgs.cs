/*
 * Event data carrying the microphone and webcam chosen together. Both values are fixed by the
 * constructor and exposed as read-only properties for handlers.
 */
using System;

namespace CaptureDotNet.CaptureWindow
{
    public class SelectedDeviceChangedEventArgs : EventArgs
    {
        public SelectedDeviceChangedEventArgs(HardwareDeviceInfo selectedMicrophone, HardwareDeviceInfo selectedWebcamDevice)
        {
            SelectedMicrophone = selectedMicrophone;
            SelectedWebcamDevice = selectedWebcamDevice;
        }

        public HardwareDeviceInfo SelectedMicrophone { get; }
        public HardwareDeviceInfo SelectedWebcamDevice { get; }
    }
}
