/*
 * Wraps one hardware device as a bindable view model, exposing its path and display name, both
 * empty when no device is given. Available, Muted and VolumeLevel raise change notifications
 * through SetProperty. Equality compares only the wrapped devices.
 */
using System;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.AudioDevices
{
    public class AudioDeviceViewModel : ViewModelBase, IEquatable<AudioDeviceViewModel>
    {
        private readonly HardwareDeviceInfo _device;

        public AudioDeviceViewModel(HardwareDeviceInfo device)
        {
            _device = device;
        }

        private bool _available;

        public bool Available
        {
            get => _available;
            set => SetProperty(ref _available, value);
        }

        private bool _muted;

        public bool Muted
        {
            get => _muted;
            set => SetProperty(ref _muted, value);
        }

        public string AudioId => _device?.DevicePath ?? string.Empty;

        public string Name => _device?.DisplayName ?? string.Empty;

        public HardwareDeviceInfo Device => _device;

        private int _volumeLevel;

        public int VolumeLevel
        {
            get => _volumeLevel;

            // While Muted is true, any assigned level is stored as 0. Setting Muted afterwards
            // does not clear a level that is already stored.
            set => SetProperty(ref _volumeLevel, Muted ? 0 : value);
        }

        public bool Equals(AudioDeviceViewModel other)
        {
            if (other is null)
            {
                return false;
            }

            // object.Equals treats two null devices as equal, so two wrappers around null compare
            // equal.
            return object.Equals(Device, other.Device);
        }
    }
}
