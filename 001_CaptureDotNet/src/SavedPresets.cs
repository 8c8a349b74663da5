/*
 * Serializable container for saved capture configuration: a version string, the selected
 * CaptureMode, settings for four named modes, lists of preset groups and presets, and a
 * PreviouslyCreatedDefaultPresets string, all exposed as public read-write properties.
 */
#region Using Statements

using System.Collections.Generic;
using System.Xml.Serialization;
using CaptureDotNet.CaptureWindow;

#endregion

namespace CaptureDotNet
{
    [System.Serializable]
    public class SavedPresets
    {
        public string Version { get; set; }
        public CaptureMode SelectedMode { get; set; }
        public CaptureWindow.CaptureSettings AllInOne { get; set; }
        public CaptureWindow.CaptureSettings Image { get; set; }
        public CaptureWindow.CaptureSettings Video { get; set; }
        public CaptureWindow.CaptureSettings OneClick { get; set; }
        public List<PresetGroup> PresetGroups { get; set; }
        public List<CaptureSettings> Presets { get; set; }
        public string PreviouslyCreatedDefaultPresets { get; set; }
    }
}
