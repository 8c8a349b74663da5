using System;
using System.Collections.ObjectModel;

namespace CaptureDotNet.Capture_UI
{
    /// <summary>
    /// The webcams and microphones that the engine reports.
    /// </summary>
    public interface IHardwareDevices
    {
        ObservableCollection<HardwareDeviceInfo> Webcams { get; }

        ObservableCollection<HardwareDeviceInfo> Microphones { get; }

        bool WebcamsAvailable { get; }

        event EventHandler WebcamsUpdated;

        event EventHandler MicrophonesUpdated;
    }
}
