/*
 * Holds the audio-device selection for the recorder UI. AudioDevices supplies a lazily fetched
 * device list, and the selection is kept inside that list or null. The recorder calls Initialized,
 * Countdown, Capturing and Paused as it moves through its stages. These calls enable or disable
 * device selection and start or stop the pre-recording volume indicator on the selected device.
 * Changing the selection stops the old device's indicator, copies its pre-recording and mute flags
 * to the new device, and starts the new device's indicator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using CaptureDotNet.AudioDevices;
using SnagitCommonDotNet.Utilities;
using SnagitDotNetRes;

namespace CaptureDotNet.RecorderUI.AudioControls
{
    public class AudioControlsVm : VmBase
    {
        private IAudioDevices _audioDevices;
        private List<AudioDeviceContainer> _audioDevicesList;
        private bool _audioSelectionEnabled;
        private bool _muted;
        private AudioDeviceContainer _selectedAudioDevice;

        #region Properties

        public IAudioDevices AudioDevices
        {
            get { return _audioDevices; }
            set
            {
                _audioDevices = value;
                // The list of the former source is dropped, so the next read fetches this one's.
                _audioDevicesList = null;
                // Bindings re-read the getter, which fetches the new source's list.
                OnPropertyChanged("AudioDevicesList");

                // This runs after the cache is cleared, so the current selection is checked
                // against the new source's list.
                RefreshSelectedAudioDevice();
            }
        }

        public List<AudioDeviceContainer> AudioDevicesList
        {
            get
            {
                // The device list is fetched once, the first time it is read with AudioDevices
                // set; later reads return that same list until AudioDevices is set again.
                if (_audioDevicesList == null && AudioDevices != null)
                {
                    _audioDevicesList = AudioDevices.GetAvailableAudioDevices();
                }

                return _audioDevicesList;
            }
        }

        /// <summary>
        ///     Property remains backing individually because of custom mapping
        ///     Null handled by styles in xaml
        /// </summary>
        public string AudioDevicesComboBoxToolTip
        {
            get { return SnagitResources.Manager.GetString("IDS_RECORDER_UI_AUDIO_DEVICE_TIP"); }
        }


        public bool AudioSelectionEnabled
        {
            get { return _audioSelectionEnabled; }
            set
            {
                _audioSelectionEnabled = value;
                OnPropertyChanged("AudioSelectionEnabled");
            }
        }

        public bool Muted
        {
            get { return _muted; }
            set
            {
                _muted = value;

                // With no device selected, only the stored flag changes. A device selected later
                // takes its mute flag from the previously selected device, not from this field.
                if (SelectedAudioDevice != null)
                {
                    SelectedAudioDevice.Muted = _muted;
                }
                OnPropertyChanged("Muted");
            }
        }

        public int SelectedAudioDeviceId
        {
            get
            {
                // Stays -1 when nothing is selected or the selection is not found in the list. For
                // example, with list [A, B, C] and B selected, the index is 1 and B's AudioId is
                // returned.
                int selectedAudioDeviceId = -1;

                if (SelectedAudioDevice != null && AudioDevicesList != null && AudioDevicesList.Count > 0)
                {
                    // Matching uses the container's Equals, the same equality that Contains uses
                    // in the SelectedAudioDevice setter.
                    int index = AudioDevicesList.FindIndex(
                        deviceContainer => deviceContainer.Equals(SelectedAudioDevice));

                    if (index > -1)
                    {
                        selectedAudioDeviceId = AudioDevicesList[index].AudioId;
                    }
                }
                return selectedAudioDeviceId;
            }
        }

        public int SelectedAudioDeviceIndex
        {
            get
            {
                if (AudioDevicesList != null && SelectedAudioDevice != null)
                {
                    return
                        AudioDevicesList.FindIndex(
                            deviceContainer => deviceContainer.Equals(SelectedAudioDevice));
                }
                return -1;
            }
            set
            {
                // With an empty list the selection becomes null.
                if (AudioDevicesList != null && AudioDevicesList.Count > 0)
                {
                    // Any index outside the list falls back to the first device. For example, with
                    // 3 devices, a value of 5 or -1 selects index 0.
                    if (value < AudioDevicesList.Count && value > -1)
                    {
                        SelectedAudioDevice = AudioDevicesList[value];
                    }
                    else
                    {
                        SelectedAudioDevice = AudioDevicesList[0];
                    }
                }
                else
                {
                    SelectedAudioDevice = null;
                }
            }
        }

        public AudioDeviceContainer SelectedAudioDevice
        {
            get { return _selectedAudioDevice; }
            set
            {
                // Only null or a member of the current list is accepted. While the list is null,
                // null is the only legal value, and anything else throws.
                if ((AudioDevicesList != null && AudioDevicesList.Contains(value)) || value == null)
                {
                    // This is called before the field is overwritten, so it still receives the
                    // previous device.
                    SelectedAudioDeviceChange(_selectedAudioDevice, value);

                    _selectedAudioDevice = value;

                    OnPropertyChanged("SelectedAudioDevice");
                    // The index is derived from the selection, so its binding is refreshed too.
                    OnPropertyChanged("SelectedAudioDeviceIndex");
                }
                else
                {
                    throw new IndexOutOfRangeException("SelectedAudioDevice being set is not part of AudioDevicesList");
                }
            }
        }

        public bool AudioDeviceDetected
        {
            get
            {
                if (AudioDevicesList == null)
                    return false;

                return AudioDevicesList.Count > 0;
            }
        }

        #endregion Properties

        /// <summary>
        ///     Informs the controls that capturing has started.
        /// </summary>
        public void Capturing()
        {
            // The volume indicator is left running here; only Countdown stops it.
            AudioSelectionEnabled = false;

            if (SelectedAudioDevice != null)
            {
                SelectedAudioDevice.PreRecording = false;
            }
        }

        public void Countdown()
        {
            if (SelectedAudioDevice != null)
            {
                SelectedAudioDevice.PreRecording = false;
                SelectedAudioDevice.StopPreRecordingVolumeIndicator();
                SelectedAudioDevice.VolumeLevel = 0;
            }
            AudioSelectionEnabled = false;
        }

        /// <summary>
        ///     Informs the controls that everything is setup properly.
        /// </summary>
        public void Initialized()
        {
            // Selection is enabled only when the list holds at least one device.
            AudioSelectionEnabled = AudioDeviceDetected;

            if (SelectedAudioDevice != null)
            {
                SelectedAudioDevice.PreRecording = true;
                SelectedAudioDevice.StartPreRecordingVolumeIndicator();
            }
        }

        /// <summary>
        ///     Mutes/Unmutes the selected audio device
        /// </summary>
        /// <param name="mute">True to mute the audio device.  False to unmute it</param>
        public void Mute(bool mute = true)
        {
            Muted = mute;
        }

        /// <summary>
        ///     Tells the controls when we have paused recording
        /// </summary>
        public void Paused()
        {
            AudioSelectionEnabled = false;

            if (SelectedAudioDevice != null)
            {
                SelectedAudioDevice.PreRecording = false;
                SelectedAudioDevice.VolumeLevel = 0;
            }
        }

        protected void RefreshSelectedAudioDevice()
        {
            // Update the selected audio device
            if (SelectedAudioDevice != null && AudioDevicesList != null && AudioDevicesList.Count > 0)
            {
                if (!AudioDevicesList.Contains(SelectedAudioDevice))
                {
                    // The old device is missing from the new list, so the first device is selected
                    // instead.
                    SelectedAudioDevice = AudioDevicesList[0];
                }
            }
            else
            {
                SelectedAudioDevice = null;
            }
        }

        protected void SelectedAudioDeviceChange(AudioDeviceContainer audioDeviceContainerOld,
                                                 AudioDeviceContainer audioDeviceContainerNew)
        {
            if (audioDeviceContainerOld != null)
            {
                audioDeviceContainerOld.StopPreRecordingVolumeIndicator();
            }

            if (audioDeviceContainerNew != null)
            {
                if (audioDeviceContainerOld != null)
                {
                    // The pre-recording and mute flags carry over only between two real devices. A
                    // first selection after null keeps the device's own flags.
                    audioDeviceContainerNew.PreRecording = audioDeviceContainerOld.PreRecording;
                    audioDeviceContainerNew.Muted = audioDeviceContainerOld.Muted;
                }

                // The new device's indicator starts even when pre-recording was off on the old
                // device.
                audioDeviceContainerNew.StartPreRecordingVolumeIndicator();
            }
        }
    }
}
