using System;
using CaptureDotNet.CaptureWindow;

namespace CaptureDotNet.Capture_UI
{
    /// <summary>The settings a slot held before a change and the ones it holds now.</summary>
    public class CaptureSettingsChangedEventArgs : EventArgs
    {
        public CaptureSettingsChangedEventArgs(CaptureSettings oldSettings, CaptureSettings newSettings)
        {
            OldSettings = oldSettings;
            NewSettings = newSettings;
        }

        public CaptureSettings OldSettings { get; }

        public CaptureSettings NewSettings { get; }
    }
}
