/*
 * Reads and writes capture presets as XML. It exports a chosen set to a file the user picks,
 * imports preset files, and hands any other file to the controller's legacy importer. It also
 * loads and saves the full preset state in one fixed file under the local app-data folder. Loading
 * falls back to a single default panoramic preset when that file is missing, carries another
 * version or does not deserialize. Every loaded or imported preset goes through
 * CaptureSettingsUtils cleanup first, and the two serializers are built once in the constructor
 * and reused for all calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Presets;
using CaptureDotNet.Utils;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.Capture_UI
{
    public class PresetSerializer : IPresetSerializer
    {
        private readonly ICaptureController _captureController;
        private readonly string _appDataLocalDir;
        private readonly XmlSerializer _presetGroupSerializer;
        private readonly XmlSerializer _savedPresetsSerializer;

        public PresetSerializer(ICaptureController captureController)
        {
            _captureController = captureController;

            // Read once here, so LoadPresets and SavePresets both use the folder the controller
            // reported at construction.
            _appDataLocalDir = captureController.GetAppDataLocalDir();

            // FromTypes returns one serializer per type passed, so index 0 is the serializer for
            // the single type given.
            _presetGroupSerializer = XmlSerializer.FromTypes(new[] { typeof(PresetGroup) })[0];
            _savedPresetsSerializer = XmlSerializer.FromTypes(new[] { typeof(SavedPresets) })[0];
        }
        
        public void ExportPresets(IEnumerable<CaptureSettings> settings)
        {
            var fileName = GetFileNameForSavingPresets();
            // A canceled dialog yields null, which ends the export without touching any file.
            if (string.IsNullOrWhiteSpace(fileName))
                return;
            ExportPresets(settings, fileName);
        }

        public void ExportPresets(IEnumerable<CaptureSettings> settings, string fileName)
        {             
            // The false argument overwrites an existing file instead of appending to it.
            using (var writer = new StreamWriter(fileName, false))
            {
                _presetGroupSerializer?.Serialize(writer, new PresetGroup
                {
                    Presets = new System.Collections.ObjectModel.ObservableCollection<CaptureSettings>(settings)
                });
            }
        }

        public List<CaptureSettings> ImportPresets(IEnumerable<string> fileNames)
        {
            var importedSettings = new List<CaptureSettings>();
            var badFiles = new List<string>();
            foreach (var fileName in fileNames)
            {
                // The comparison ignores case and includes the leading dot, so a name ending in
                // the upper-case extension still matches, while a name with no extension goes to
                // the legacy path.
                if (string.Equals(Path.GetExtension(fileName), "." + Constants.PresetsFileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        PresetGroup presetGroup;
                        using (var reader = new StreamReader(fileName))
                        {
                            presetGroup = _presetGroupSerializer?.Deserialize(reader) as PresetGroup;
                        }

                        for (var index = 0; index < presetGroup.Presets.Count; index++)
                        {
                            CaptureSettingsUtils.CleanupNoneOutputsAndEffects(presetGroup.Presets[index]);
                            // Inserting at index puts each file's presets at the front in their
                            // own order. Example: after file A the list is [a1, a2], and a file B
                            // with one preset makes it [b1, a1, a2].
                            importedSettings.Insert(index, presetGroup.Presets[index]);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // Deserialize reports malformed XML as InvalidOperationException. That
                        // exception comes before the loop, so the file adds no presets while the
                        // other files still import.
                        badFiles.Add(Path.GetFileName(fileName));
                    }
                }
                else
                {
                    // The controller imports legacy profiles as a side effect, and they add
                    // nothing to the returned list.
                    _captureController.ImportLegacyProfile(fileName);
                }
            }
            return importedSettings;
        }

        public SavedPresets LoadPresets()
        {
            var filename = Path.Combine(_appDataLocalDir, Constants.PresetsXmlFileName);
            // With no saved file yet, loading starts from the default preset list and leaves every
            // other field at its default.
            if (!File.Exists(filename))
                return new SavedPresets {Presets = CreateDefaultPresets()};
            // A file with a different version is ignored entirely rather than migrated.
            if (!PresetsToLoadHaveCorrectVersion(filename))
                return new SavedPresets {Presets = CreateDefaultPresets()};

            var previousPresets = DeserializePresets(filename);
            // DeserializePresets returns null on malformed content, so that case also lands here.
            if (previousPresets?.PresetGroups == null)
                return new SavedPresets {Presets = CreateDefaultPresets()};
            // Each per-mode setting is optional in the file, so only the ones present are cleaned.
            if (previousPresets.OneClick != null)
                CaptureSettingsUtils.CleanupNoneOutputsAndEffects(previousPresets.OneClick);
            if (previousPresets.AllInOne != null)
                CaptureSettingsUtils.CleanupNoneOutputsAndEffects(previousPresets.AllInOne);
            if (previousPresets.Image != null)
                CaptureSettingsUtils.CleanupNoneOutputsAndEffects(previousPresets.Image);
            if (previousPresets.Video != null)
                CaptureSettingsUtils.CleanupNoneOutputsAndEffects(previousPresets.Video);
            previousPresets.Presets.ForEach(preset =>
            {
                CaptureSettingsUtils.CleanupNoneOutputsAndEffects(preset);
            });
            return previousPresets;
        }

        public void SavePresets(ICaptureSettingsProvider settings)
        {
            // The same path that LoadPresets reads.
            var filename = Path.Combine(_appDataLocalDir, Constants.PresetsXmlFileName);
            // Version is stamped with the current constant so that the next LoadPresets passes its
            // version check.
            var serializedPresets = new SavedPresets
            {
                SelectedMode = settings.SelectedSettings.CaptureMode,
                AllInOne = settings.AllInOneCaptureSettings,
                Image = settings.ImageCaptureSettings,
                Video = settings.VideoCaptureSettings,
                OneClick = settings.OneClickCaptureSettings,
                Presets = new List<CaptureSettings>(settings.Presets),
                Version = Constants.PresetsXmlVersion.ToString()
            };
            // Serializing into memory first means a serializer exception happens before the file
            // is opened, which leaves the previous file as it was.
            using (var writer = new StringWriter())
            {
                try
                {
                    _savedPresetsSerializer?.Serialize(writer, serializedPresets);
                    // Empty output is never written, so the existing file is kept.
                    if(string.IsNullOrWhiteSpace(writer.ToString()))
                        return;
                    File.WriteAllText(filename, writer.ToString());
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }        

        private SavedPresets DeserializePresets(string fileName)
        {
            SavedPresets savedPresets = null;
            // The reader is opened outside the try, so an unreadable file throws to the caller;
            // LoadPresets checks that the file exists before calling.
            using (var reader = new StreamReader(fileName))
            {
                try
                {
                    savedPresets = _savedPresetsSerializer?.Deserialize(reader) as SavedPresets;
                }
                catch (InvalidOperationException)
                {                    
                }
            }
            return savedPresets;
        }

        private bool PresetsToLoadHaveCorrectVersion(string presetsXmlFilePath)
        {
            var presetsXml = File.ReadAllText(presetsXmlFilePath);
            XDocument doc;

            try
            {
                doc = XDocument.Parse(presetsXml);
            }
            catch (Exception)
            {
                return false;
            }

            // The path starts at the document element, so the version is found only when the root
            // element is named SavedPresets.
            var xmlVersionElement = doc.XPathSelectElement("SavedPresets/Version");

            // A file without a Version element counts as current: it takes the constant and so
            // passes the comparison below.
            var xmlVersion = xmlVersionElement != null ? xmlVersionElement.Value : Constants.PresetsXmlVersion.ToString();

            if (xmlVersion == Constants.PresetsXmlVersion.ToString())
            {
                return true;
            }
            return false;
        }

        private List<CaptureSettings> CreateDefaultPresets()
        {
            // The default list holds exactly one image preset, in panoramic selection mode.
            return new List<CaptureSettings>()
            {
                new CaptureSettings()
                {
                    Id = CaptureWindow.PresetStatics.DefaultPresetPanoramic,
                    DisplayName = Resources.PresetPanoramicCapture,
                    CaptureMode = CaptureMode.CaptureModeImage,
                    SelectionMode = SelectionMode.SelectionModePanoramic
                },
            };
        }

        private string GetFileNameForSavingPresets()
        {
            using var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = Constants.PresetsFileExtension,
                Filter = string.Format(Resources.ExportPresetFilterLabel + @" (*.{0})|*.{0}", 
                Constants.PresetsFileExtension)
            };
            var result = saveFileDialog.ShowDialog();
            // Any result other than OK, such as Cancel, returns null.
            return result != System.Windows.Forms.DialogResult.OK ? null : saveFileDialog.FileName;
        }
    }
}
