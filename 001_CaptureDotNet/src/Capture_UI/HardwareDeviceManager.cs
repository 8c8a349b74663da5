using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CaptureDotNet.AudioDevices;

namespace CaptureDotNet.Capture_UI
{
    /// <summary>
    /// Holds the webcams and microphones that the engine reports. The collections are updated in
    /// place: a device still present keeps its instance (so selections bound to it stay), gone ones
    /// are removed and new ones appended.
    /// </summary>
    public class HardwareDeviceManager : IHardwareDevices, IHardwareDevicesInterop, IAudioDevices
    {
        public ObservableCollection<HardwareDeviceInfo> Webcams { get; } = new ObservableCollection<HardwareDeviceInfo>();

        public ObservableCollection<HardwareDeviceInfo> Microphones { get; } = new ObservableCollection<HardwareDeviceInfo>();

        public bool WebcamsAvailable => Webcams.Count > 0;

        public event EventHandler WebcamsUpdated;

        public event EventHandler MicrophonesUpdated;

        public void UpdateWebcams(HwDeviceInfoList webcams)
        {
            Update(Webcams, webcams);
            WebcamsUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateMicrophones(HwDeviceInfoList microphones)
        {
            Update(Microphones, microphones);
            MicrophonesUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// AudioId is the microphone's index in Microphones.
        /// </summary>
        public List<AudioDeviceContainer> GetAvailableAudioDevices()
        {
            return Microphones
                .Select((mic, index) => new { mic, index })
                .Where(m => m.mic.Availability == AvailabilityStatus.Available)
                .Select(m => new AudioDeviceContainer { AudioId = m.index, Name = m.mic.DisplayName, Available = true })
                .ToList();
        }

        /// <summary>
        /// The engine's id of a microphone is its device path.
        /// </summary>
        public int GetAudioId(string audioDeviceId) => Microphones.IndexOf(new HardwareDeviceInfo { DevicePath = audioDeviceId });

        public string GetAudioDeviceId(int audioId) => audioId >= 0 && audioId < Microphones.Count ? Microphones[audioId].DevicePath : null;

        private static void Update(ObservableCollection<HardwareDeviceInfo> devices, HwDeviceInfoList reported)
        {
            var newDevices = reported?.Devices ?? new List<HardwareDeviceInfo>();
            foreach (var gone in devices.Where(d => !newDevices.Contains(d)).ToList())
            {
                devices.Remove(gone);
            }
            foreach (var device in newDevices)
            {
                var existing = devices.FirstOrDefault(d => d.Equals(device));
                if (existing == null)
                {
                    devices.Add(new HardwareDeviceInfo(device));
                }
                else
                {
                    existing.Availability = device.Availability;
                    existing.DisplayName = device.DisplayName;
                }
            }
        }
    }
}
