using System.Collections.Generic;

namespace CaptureDotNet.AudioDevices
{
    public interface IAudioDevices
    {
        /// <summary>
        /// The microphones that can record now.
        /// </summary>
        List<AudioDeviceContainer> GetAvailableAudioDevices();
    }
}
