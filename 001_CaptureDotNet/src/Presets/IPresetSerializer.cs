/*
 * Persists the presets held by a settings provider, loads saved presets, and imports preset lists
 * from files or exports them.
 */
using System.Collections.Generic;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.CaptureWindow;

namespace CaptureDotNet.Presets
{
    public interface IPresetSerializer
    {
        void SavePresets(ICaptureSettingsProvider settings);

        SavedPresets LoadPresets();

        List<CaptureSettings> ImportPresets(IEnumerable<string> fileNames);

        void ExportPresets(IEnumerable<CaptureSettings> settings);
        /// <summary>
        /// This overload writes to the given file name.
        /// </summary>
        void ExportPresets(IEnumerable<CaptureSettings> settings, string fileName);
    }
}
