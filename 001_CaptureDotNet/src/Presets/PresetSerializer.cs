/*
 * Loads, saves, imports and exports capture presets, and supplies the shipped default presets.
 * LoadPresets reads the current versioned presets file, offering older file names and two upgrade
 * callbacks to the settings serializer. It then either creates the defaults or cleans up and
 * migrates what was read. SavePresets writes the current provider state under the same versioned
 * name. Import has ModifiedPresetsHandler upgrade each file's text before deserializing, and both
 * load and import end by letting that handler report changed presets. The comma-separated names of
 * defaults already offered are carried in a field from LoadPresets to SavePresets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;
using System.Windows.Forms;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Utils;

namespace CaptureDotNet.Presets
{
    internal sealed class PresetSerializer : IPresetSerializer
    {
        /// <summary>
        /// Format pattern for the presets file name: 8 gives Presets8.xml, and an empty string
        /// gives Presets.xml.
        /// </summary>
        public const string PresetsXmlFileName = "Presets{0}.xml";

        /// <summary>
        /// Comma-separated display names of defaults already added once. LoadPresets sets it and
        /// SavePresets writes it out.
        /// </summary>
        private string _previouslyCreatedDefaultPresets = string.Empty;

        private readonly ICaptureController _captureController;
        private readonly ISettingsSerializer<SavedPresets> _savedPresetsSerializer;
        private readonly ISerializer<PresetGroup> _presetGroupSerializer;
        private readonly IModifiedPresetsHandler _modifiedPresetsHandler;
        private readonly IMessageBoxFactory _messageBoxFactory;


        public PresetSerializer(
            ICaptureController captureController,
            ISettingsSerializer<SavedPresets> savedPresetsSerializer,
            ISerializer<PresetGroup> presetGroupSerializer,
            IModifiedPresetsHandler modifiedPresetsHandler,
            IMessageBoxFactory messageBoxFactory)
        {
            _captureController = captureController;
            _savedPresetsSerializer = savedPresetsSerializer;
            _presetGroupSerializer = presetGroupSerializer;
            _modifiedPresetsHandler = modifiedPresetsHandler;
            _messageBoxFactory = messageBoxFactory;
        }

        /// <summary>
        /// Asks for a target path first; a cancelled dialog or a blank name exports nothing.
        /// </summary>
        public void ExportPresets(IEnumerable<CaptureSettings> settings)
        {
            var fileName = GetFileNameForSavingPresets();
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }
            ExportPresets(settings, fileName);
        }

        /// <summary>
        /// Any exception while building or serializing the group is caught and discarded, so this
        /// returns normally whether or not the file was written.
        /// </summary>
        public void ExportPresets(IEnumerable<CaptureSettings> settings, string fileName)
        {
            try
            {
                var presets = new PresetGroup()
                {
                    Presets = new ObservableCollection<CaptureSettings>(settings)
                };
                _presetGroupSerializer.Serialize(fileName, false, presets);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only ".snagpresets" files, in any letter case, go through XML import. Every other
        /// extension is handed to the legacy profile importer, whose results are not part of the
        /// returned list.
        /// </summary>
        public List<CaptureSettings> ImportPresets(IEnumerable<string> fileNames)
        {
            var importedPresets = new List<CaptureSettings>();
            var invalidFileNames = new List<string>();
            foreach (string fileName in fileNames)
            {
                // Path.GetExtension includes the leading dot, hence the comparison with
                // ".snagpresets".
                var extension = Path.GetExtension(fileName);
                if (string.Equals(extension, ".snagpresets", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // The file text is upgraded in memory before deserialization, and the file
                        // itself is not rewritten.
                        var updatedContent = _modifiedPresetsHandler.ReadAndUpdateImportedPresetFile(fileName);
                        var presets = _presetGroupSerializer.DeserializeXml(updatedContent);
                        // If deserialization yields null, the comparison with the lifted null
                        // count is false and the file adds nothing. Insertion restarts at index 0
                        // for each file, so a later file's presets land ahead of earlier ones
                        // while each file keeps its own order. For example, files A(a1,a2) then
                        // B(b1) give b1, a1, a2.
                        for (int index = 0; index < presets?.Presets.Count; index++)
                        {
                            CaptureSettingsUtils.CleanupNoneOutputsAndEffects(presets.Presets[index]);
                            importedPresets.Insert(index, presets.Presets[index]);
                        }
                    }
                    catch
                    {
                        // A failure in the upgrade, deserialization or cleanup marks the whole
                        // file invalid by its name without the directory. Presets inserted from
                        // that file before the failure stay in the list.
                        invalidFileNames.Add(Path.GetFileName(fileName));
                    }
                }
                else
                {
                    _captureController.ImportLegacyProfile(fileName);
                }
            }

            if (invalidFileNames.Count > 0)
            {
                // All invalid files are reported together, one per line, after every file has been
                // tried. The message box factory must also implement IMessageBoxFactoryInterop, or
                // the cast throws.
                var fileListDisplayString = string.Join(Environment.NewLine, invalidFileNames);
                ((IMessageBoxFactoryInterop)_messageBoxFactory).ShowContextualMessageBox(ContextualMessageBoxType.PresetImportError, fileListDisplayString);
            }

            // Reports the presets the handler changed during this import.
            _modifiedPresetsHandler.ShowModifiedPresets();
            return importedPresets;
        }

        public SavedPresets LoadPresets()
        {
            var legacyFileNames = new List<string>();
            // Legacy names are listed newest first, Presets8.xml down to Presets1.xml, followed by
            // the unsuffixed name below.
            for (int i = 8; i > 0; i--)
            {
                legacyFileNames.Add(string.Format(PresetsXmlFileName, i));
            }

            // Version 2 file name was not postfixed with version number; special case it here
            legacyFileNames.Add(string.Format(PresetsXmlFileName, string.Empty));

            var currentSettingsFileName = String.Format(PresetsXmlFileName, Constants.PresetsXmlVersion);

            // EnsureShippedPresetsExist and the handler's file updater are passed as callbacks.
            // Any names that updater records are shown by ShowModifiedPresets at the end of this
            // method.
            var savedPresets = _savedPresetsSerializer.MigrateAndDeserialize(currentSettingsFileName,
                EnsureShippedPresetsExist, legacyFileNames, _modifiedPresetsHandler.UpdateDeprecatedFeaturesInPresetsFile);

            _previouslyCreatedDefaultPresets = savedPresets?.PreviouslyCreatedDefaultPresets ?? string.Empty;
            // Nothing could be read, so the method starts from the five shipped defaults and
            // records all their names as already offered, joined by commas without spaces.
            if (savedPresets == null)
            {
                savedPresets = new SavedPresets
                {
                    Version = Constants.PresetsXmlVersion.ToString(),
                    Presets = CreateDefaultPresets()
                };
                _previouslyCreatedDefaultPresets =
                    string.Join(",", savedPresets.Presets.Select(p => p.DisplayName).ToList());
            }
            else
            {
                // Presets that were read go through the same cleanup as imports before the
                // location migration.
                savedPresets.OneClick?.CleanupNoneOutputsAndEffects();
                savedPresets.AllInOne?.CleanupNoneOutputsAndEffects();
                savedPresets.Image?.CleanupNoneOutputsAndEffects();
                savedPresets.Video?.CleanupNoneOutputsAndEffects();
                savedPresets.Presets?.ForEach(preset => preset.CleanupNoneOutputsAndEffects());
                MigrateOpenInLocation(savedPresets);
            }

            _modifiedPresetsHandler.ShowModifiedPresets();
            return savedPresets;
        }

        /// <summary>
        /// Ensures the OpenInLocation property is set appropriately based on the MultiTrackMode and PreviewInEditor properties.
        /// </summary>
        private static void MigrateOpenInLocation(SavedPresets savedPresets)
        {
            if (savedPresets == null)
            {
                return;
            }

            MigratePresetOpenInLocation(savedPresets.Video);
            MigratePresetOpenInLocation(savedPresets.AllInOne);
            savedPresets.Presets?.ForEach(MigratePresetOpenInLocation);
        }
        
        /// <summary>
        /// Ensures the OpenInLocation property is set appropriately based on the MultiTrackMode and PreviewInEditor properties.
        /// </summary>
        private static void MigratePresetOpenInLocation(CaptureSettings preset)
        {
            if (preset == null)
            {
                return;
            }

            // Only Default is replaced. TREC maps to the editor value and MultipleFiles to the
            // online value; otherwise PreviewInEditor true casts 1 and false casts 0 into the
            // enum. An explicitly chosen location is kept.
            if (preset.OpenInLocation == OpenInLocation.Default)
            {
                preset.OpenInLocation = preset.MultiTrackMode == MultiTrackMode.TREC
                    ? OpenInLocation.CamtasiaEditor
                    : preset.MultiTrackMode == MultiTrackMode.MultipleFiles
                            ? OpenInLocation.CamtasiaOnline
                            : (OpenInLocation)(preset.PreviewInEditor ? 1 : 0);
            }

            // The editor location requires the fixed sharing id among the destinations. If the id
            // is missing, all other destinations are dropped and it becomes the only one, so [X]
            // becomes [id]. If the id is present, the list is left as it is, other entries
            // included.
            if (preset.OpenInLocation == OpenInLocation.CamtasiaEditor)
            {
                const string sharingId = "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
                if (!preset.ShareDestinationIds.Contains(sharingId))
                {
                    preset.ShareDestinationIds.Clear();
                    preset.ShareDestinationIds.Add(sharingId);
                }
            }
        }
        
        /// <summary>
        /// Adds each shipped default whose DisplayName matches no saved preset and is not already
        /// in PreviouslyCreatedDefaultPresets, then stores the extended list. The second check is a
        /// substring search over the whole comma-joined string, not a per-name comparison.
        /// savedPresets.Presets must be non-null, since All is called on it.
        /// </summary>
        private static void EnsureShippedPresetsExist(SavedPresets savedPresets)
        {
            if (savedPresets == null)
            {
                return;
            }
            
            List<CaptureSettings> defaultPresets = CreateDefaultPresets();
            string previouslyCreatedDefaultPresets = savedPresets.PreviouslyCreatedDefaultPresets ?? string.Empty;
            
            foreach(var defaultPreset in defaultPresets)
            {
                // Add the default preset only if there is not a user preset with the same name,
                // and don't show the same default again to a user that purposefully deleted it.
                if (savedPresets.Presets.All(savedPreset => savedPreset.DisplayName != defaultPreset.DisplayName)
                    && !previouslyCreatedDefaultPresets.Contains(defaultPreset.DisplayName))
                {
                    savedPresets.Presets.Add(defaultPreset);
                    // A comma is added only when the list is not empty: an empty list plus A gives
                    // "A", and adding B then gives "A,B".
                    previouslyCreatedDefaultPresets += $"{(string.IsNullOrEmpty(previouslyCreatedDefaultPresets) ? "" : ",")}{defaultPreset.DisplayName}";
                }
            }
            savedPresets.PreviouslyCreatedDefaultPresets = previouslyCreatedDefaultPresets;
        }

        /// <summary>
        /// Builds a fresh SavedPresets from the provider's current settings and writes it under the
        /// current versioned name. Presets is a new list holding the same preset objects.
        /// </summary>
        public void SavePresets(ICaptureSettingsProvider settings)
        {
            var savedPresets = new SavedPresets
            {
                // The all-in-one slot may hold settings of another mode; it is still the one selected.
                SelectedMode = settings.SelectedSettings == settings.AllInOneCaptureSettings ? CaptureMode.CaptureModeAllInOne : settings.SelectedSettings.CaptureMode,
                AllInOne = settings.AllInOneCaptureSettings,
                Image = settings.ImageCaptureSettings,
                Video = settings.VideoCaptureSettings,
                OneClick = settings.OneClickCaptureSettings,
                Presets = new List<CaptureSettings>(settings.Presets),
                PreviouslyCreatedDefaultPresets = _previouslyCreatedDefaultPresets,
                Version = Constants.PresetsXmlVersion.ToString()
            };

            var currentSettingsFileName = string.Format(PresetsXmlFileName, Constants.PresetsXmlVersion);
            _savedPresetsSerializer.Serialize(currentSettingsFileName, savedPresets);
        }

        /// <summary>
        /// Builds new CaptureSettings objects on every call, so defaults added to one SavedPresets
        /// are not shared with another. Each one is marked IsDefault and carries a PresetStatics
        /// id.
        /// </summary>
        private static List<CaptureSettings> CreateDefaultPresets()
        {
            return new List<CaptureSettings>
            {
                new CaptureSettings
                {
                    Id = PresetStatics.DefaultPresetCamtasiaOnline,
                    IsDefault = true,
                    DisplayName = Resources.OpenInCamtasiaOnline,
                    CaptureMode = CaptureMode.CaptureModeVideo,
                    MultiTrackMode = MultiTrackMode.TREC,
                    OpenInLocation = OpenInLocation.CamtasiaOnline,
                    ShareDestinationIds = new ObservableCollection<string> { "{92B34D00-CA3F-4FA1-8394-9EA1CEC1D13B}" },
                    PreviewInEditor = false,
                    EnableMicrophone = true,
                    EnableWebcam = true,
                    StartWebcam = true,
                    EnableSystemAudio = true
                },
                new CaptureSettings
                {
                    Id = PresetStatics.DefaultPresetCamtasiaEditor,
                    IsDefault = true,
                    DisplayName = Resources.OpenInCamtasiaEditor,
                    CaptureMode = CaptureMode.CaptureModeVideo,
                    MultiTrackMode = MultiTrackMode.TREC,
                    OpenInLocation = OpenInLocation.CamtasiaEditor,
                    ShareDestinationIds = new ObservableCollection<string> { "{293600C7-E7B6-4f06-9329-D8522A33C7E8}" },
                    PreviewInEditor = false,
                    EnableMicrophone = true,
                    EnableWebcam = true,
                    StartWebcam = true,
                    EnableSystemAudio = true
                },
                new CaptureSettings
                {
                    Id = PresetStatics.DefaultPresetPanoramic,
                    IsDefault = true,
                    DisplayName = Resources.PresetPanoramicCapture,
                    CaptureMode = CaptureMode.CaptureModeImage,
                    SelectionMode = SelectionMode.SelectionModePanoramic
                },
                new CaptureSettings
                {
                    Id = PresetStatics.DefaultPresetGrabText,
                    IsDefault = true,
                    DisplayName = Resources.PresetGrabTextCapture,
                    CaptureMode = CaptureMode.CaptureModeImage,
                    SelectionMode = SelectionMode.SelectionModeOcr,
                    PreviewInEditor = true,
                    CopyToClipboard = false,
                    CaptureCursor = false
                },
                new CaptureSettings
                {
                    Id = PresetStatics.DefaultPresetStepCapture,
                    IsDefault = true,
                    DisplayName = Resources.PresetStepCapture,
                    CaptureMode = CaptureMode.CaptureModeImage,
                    SelectionMode = SelectionMode.SelectionModeStepCapture,
                    CaptureCursor = true
                },

            };
        }

        /// <summary>
        /// Returns null unless the dialog is confirmed with OK. AddExtension with DefaultExt
        /// appends .snagpresets when the typed name has no extension. The using declaration
        /// disposes the dialog when the method exits, after FileName has been read.
        /// </summary>
        private static string GetFileNameForSavingPresets()
        {
            const string extension = "snagpresets";
            using SaveFileDialog dialog = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = extension,
                Filter = Resources.ExportPresetFilterLabel + $@" (*.{extension})|*.{extension}"
            };
            var result = dialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                return null;
            }

            return dialog.FileName;
        }
    }
}
