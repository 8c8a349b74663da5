using System.Collections.Generic;

namespace CaptureDotNet.Presets
{
    /// <summary>
    /// Brings old preset XML up to date and tells the user which presets were changed or left out.
    /// </summary>
    public interface IModifiedPresetsHandler
    {
        List<string> ModifiedPresets { get; }

        List<string> IgnoredLegacyPresets { get; }

        void ShowModifiedPresets();

        void UpdateDeprecatedFeaturesInPresetsFile(string presetsXmlFilePath);

        string ReadAndUpdateImportedPresetFile(string importedPresetsXmlFilePath);
    }
}
