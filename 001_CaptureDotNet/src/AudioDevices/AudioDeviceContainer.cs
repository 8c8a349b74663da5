/*
 * Holds one audio device's state for binding: its name, id, availability, mute flag and a volume
 * level, and raises PropertyChanged when Muted or VolumeLevel change. Muting and unmuting fire the
 * two volume-reporting events, so listeners stop or start supplying levels. Levels then arrive
 * through UpdatePreRecordingVolumeLevel, and VolumeLevel holds them at 0 while the device is muted
 * or not pre-recording.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CaptureDotNet.AudioDevices
{
    public delegate void VolumeReportingStatusChangedDelegate();
    public class AudioDeviceContainer : IEquatable<AudioDeviceContainer>, INotifyPropertyChanged
    {
        private bool _muted;

        private int _volumeLevel;

        /// <summary>
        /// Raised on every mute, whether or not reporting was running, since
        /// StopPreRecordingVolumeIndicator checks no state.
        /// </summary>
        public event VolumeReportingStatusChangedDelegate StopReportingVolume;

        /// <summary>
        /// Raised only when pre-recording is on and the device is unmuted, as
        /// StartPreRecordingVolumeIndicator checks both.
        /// </summary>
        public event VolumeReportingStatusChangedDelegate StartReportingVolume;

        public bool Available { get; set; }

        public bool PreRecording { get; set; }

        public bool Muted
        {
            get => _muted;
            set
            {
                _muted = value;
                if (_muted)
                    StopPreRecordingVolumeIndicator();
                else
                    StartPreRecordingVolumeIndicator();
                OnPropertyChanged();
            }
        }
        public int AudioId { get; set; }

        public string Name { get; set; }

        public int VolumeLevel
        {
            get => _volumeLevel;
            set
            {
                // A muted device always reads 0: setting 80 while muted stores 0, and unmuting
                // does not bring 80 back, so the next update must supply it.
                _volumeLevel = Muted ? 0 : value;
                OnPropertyChanged();
            }
        }   

        public AudioDeviceContainer()
        {
            // This runs while PreRecording still has its default false value, so the start event
            // is not raised here.
            Muted = false;
            PreRecording = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void UpdatePreRecordingVolumeLevel(int newVolume)
        {
            // Example: with PreRecording false and newVolume 60 the level becomes 0; with
            // PreRecording true and the device unmuted it becomes 60.
            if (!PreRecording)
                newVolume = 0;
            VolumeLevel = newVolume;
        }

        public bool Equals(AudioDeviceContainer other)
        {
            if (other == null) return false;
            // Devices compare by Name alone with an ordinal, case-sensitive match; two devices
            // with null names are equal, while a null name and a non-null name are not.
            if (Name != null && other.Name != null)
                return Name.Equals(other.Name);
            return Name == null && other.Name == null;
        }
        protected Delegate[] GetStartReportingVolumeInvocationList()
        {
            // Returns an empty array rather than null when nothing is subscribed, so callers can
            // loop over the result without a null check.
            var volumeEventList = new Delegate[0];
            if (this.StartReportingVolume != null)
                volumeEventList = this.StartReportingVolume.GetInvocationList();
            return volumeEventList;
        }
        protected Delegate[] GetStopReportingVolumeInvocationList()
        {
            var volumeEventList = new Delegate[0];
            if (this.StopReportingVolume != null)
                volumeEventList = this.StopReportingVolume.GetInvocationList();
            return volumeEventList;
        }

        public virtual void StopPreRecordingVolumeIndicator()
        {
            if (StopReportingVolume != null)
                StopReportingVolume();
        }
        public virtual void StartPreRecordingVolumeIndicator()
        {
            if (PreRecording && !Muted && StartReportingVolume != null)
                StartReportingVolume();
        }
    }

}
