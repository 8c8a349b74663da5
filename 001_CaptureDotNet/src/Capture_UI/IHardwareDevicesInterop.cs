namespace CaptureDotNet.Capture_UI
{
    /// <summary>
    /// The engine's side: it hands over the current device lists whenever they change.
    /// </summary>
    public interface IHardwareDevicesInterop
    {
        void UpdateWebcams(HwDeviceInfoList webcams);

        void UpdateMicrophones(HwDeviceInfoList microphones);
    }
}
