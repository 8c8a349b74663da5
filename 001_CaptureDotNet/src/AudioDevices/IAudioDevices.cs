using System.Collections.Generic;

namespace CaptureDotNet.AudioDevices
{
    public interface IAudioDevices
    {
        /// <summary>
        /// The microphones that can record now.
        /// </summary>
        List<AudioDeviceContainer> GetAvailableAudioDevices();

        /// <summary>
        /// The AudioId of the microphone that the engine names by its id, or -1.
        /// </summary>
        int GetAudioId(string audioDeviceId);

        /// <summary>
        /// The engine's id of the microphone with this AudioId, or null.
        /// </summary>
        string GetAudioDeviceId(int audioId);
    }
}
