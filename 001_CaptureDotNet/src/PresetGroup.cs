using System;
using System.Collections.ObjectModel;
using CaptureDotNet.CaptureWindow;

namespace CaptureDotNet
{
    /// <summary>
    /// A list of presets as one XML document: the content of a presets export file.
    /// </summary>
    [Serializable]
    public class PresetGroup
    {
        public ObservableCollection<CaptureSettings> Presets { get; set; } = new ObservableCollection<CaptureSettings>();
    }
}
