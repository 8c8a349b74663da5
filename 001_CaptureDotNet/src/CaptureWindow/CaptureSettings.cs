/*
 * Holds one capture preset as a bindable object and keeps its parts consistent with each other.
 * Every setter goes through SetProperty, and a real change of capture or selection mode also
 * raises the derived mode flags and swaps SelectionSettings for the type the new pair maps to,
 * keeping the current object when its type already matches. The file, FTP and program share
 * settings are linked back to their owner whenever they are assigned. Clone gives a copy with the
 * same Id whose lists are new and whose sub-settings come from their own Clone, and GenerateName
 * fills the display name from the selection mode.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Xml.Serialization;
using CaptureDotNet.DataViewModel;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// One capture preset: what is captured, how it is selected, its effects, where it is shared
    /// and its hotkey. Kept in the presets file through XmlSerializer, so every public read/write
    /// property not marked XmlIgnore is part of the file.
    /// </summary>
    [Serializable]
    public class CaptureSettings : ViewModelBase
    {
        /// <summary>
        /// Each new instance gets a fresh GUID in braced form; a loaded preset overwrites it
        /// through the Id setter, and Clone keeps it, so a copy answers to the same Id as its
        /// source.
        /// </summary>
        private string _id = Guid.NewGuid().ToString("B");
        private string _displayName;
        private bool _isDefault;
        private CaptureMode _captureMode;
        private SelectionMode _selectionMode;
        private SelectionSettings _selectionSettings;
        private Key _hotKey;
        private ModifierKeys _hotKeyModifiers;
        /// <summary>
        /// These three sub-settings start as new objects, so a freshly built preset does not hand
        /// out null for them; Clone still guards them with ?. because a setter can assign null.
        /// </summary>
        private ObservableCollection<EffectSettings> _captureEffects = new ObservableCollection<EffectSettings>();
        private ObservableCollection<string> _shareDestinationIds = new ObservableCollection<string>();
        private ShareAutoNameSettings _shareAutoNameSettings = new ShareAutoNameSettings();
        private ShareSettingsFileSave _shareSettingsFileSave = new ShareSettingsFileSave();
        private ShareSettingsPrinter _shareSettingsPrinter = new ShareSettingsPrinter();
        /// <summary>
        /// Left null here and filled by the constructor through their setters, which is what links
        /// each one back to this preset.
        /// </summary>
        private ShareSettingsFile _shareSettingsFile;
        private ShareSettingsFtp _shareSettingsFtp;
        private ShareSettingsProgram _shareSettingsProgram;
        private ProgramOutputSettings _programOutput;
        private bool _captureCursor;
        private bool _autoGenerateName;
        private bool _enableWebcam;
        private bool _startWebcam;
        private bool _cursorHighlightEnabled;
        private bool _clickAnimationEnabled;
        private bool _enableMicrophone;
        private bool _enableSystemAudio;
        private bool _previewInEditor;
        private bool _copyToClipboard;
        private MultiTrackMode _multiTrackMode;
        private OpenInLocation _openInLocation;
        private PreviewClipShape _pipShape;
        /// <summary>
        /// A new preset places the webcam at the bottom right unless a loaded value replaces it.
        /// </summary>
        private WebcamPlacement _selectedWebcamPlacement = WebcamPlacement.BottomRight;
        private string _webcamAspectRatio;

        public CaptureSettings()
        {
            // With both modes still at their enum defaults, this gives the preset the selection
            // settings that pair maps to, or none if FromMode returns null for it.
            KeepSelectionSettingsOfModes();
            // Assigned through the setters rather than the fields, so each new object gets
            // ParentCaptureSettings set to this preset.
            ShareSettingsFile = new ShareSettingsFile();
            ShareSettingsFtp = new ShareSettingsFtp();
            ShareSettingsProgram = new ShareSettingsProgram();
        }

        public string Id { get => _id; set => SetProperty(ref _id, value); }

        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }

        /// <summary>True for the shipped default presets.</summary>
        public bool IsDefault { get => _isDefault; set => SetProperty(ref _isDefault, value); }

        public CaptureMode CaptureMode
        {
            get => _captureMode;
            set
            {
                // Only a real change, with SetProperty returning true, raises the derived flags
                // and remaps the selection settings; setting the same mode again leaves the
                // current SelectionSettings and its values untouched.
                if (SetProperty(ref _captureMode, value))
                {
                    OnPropertyChanged(nameof(IsImage));
                    OnPropertyChanged(nameof(IsVideo));
                    OnPropertyChanged(nameof(IsAllInOne));
                    // Because of this remap, a loaded file must set the modes before
                    // SelectionSettings: if a mode arrived afterwards and mapped to a different
                    // type, the loaded selection settings would be replaced by a new object.
                    KeepSelectionSettingsOfModes();
                }
            }
        }

        public SelectionMode SelectionMode
        {
            get => _selectionMode;
            set
            {
                if (SetProperty(ref _selectionMode, value))
                {
                    // IsOcr is derived from SelectionMode, so its change is announced here; the
                    // remap follows for the same reason as in CaptureMode.
                    OnPropertyChanged(nameof(IsOcr));
                    KeepSelectionSettingsOfModes();
                }
            }
        }

        /// <summary>Each settings type is written as an element named after it.</summary>
        [XmlElement(nameof(SelectionSettingsRegion), typeof(SelectionSettingsRegion))]
        [XmlElement(nameof(SelectionSettingsWindow), typeof(SelectionSettingsWindow))]
        [XmlElement(nameof(SelectionSettingsForVideoWindowDM), typeof(SelectionSettingsForVideoWindowDM))]
        [XmlElement(nameof(SelectionSettingsScrollingWindow), typeof(SelectionSettingsScrollingWindow))]
        [XmlElement(nameof(SelectionSettingsMenu), typeof(SelectionSettingsMenu))]
        [XmlElement(nameof(SelectionSettingsClipboard), typeof(SelectionSettingsClipboard))]
        public SelectionSettings SelectionSettings
        {
            get => _selectionSettings;
            set
            {
                // SelectionSettingsClipboard is a typed view of this same field, so every new
                // value announces it as well.
                if (SetProperty(ref _selectionSettings, value))
                {
                    OnPropertyChanged(nameof(SelectionSettingsClipboard));
                }
            }
        }

        /// <summary>The selection settings take the type that the capture and selection modes map to (none for an unmapped pair).</summary>
        private void KeepSelectionSettingsOfModes()
        {
            // If FromMode returns a SelectionSettingsWindow while the preset holds a
            // SelectionSettingsRegion, the types differ and the new object is taken; if both are
            // the same type, the existing object keeps its values.
            var settings = SelectionSettings.FromMode(CaptureMode, SelectionMode);
            // Two nulls compare equal here, so nothing is set; a null result over existing
            // settings clears them.
            if (settings?.GetType() != SelectionSettings?.GetType())
                SelectionSettings = settings;
        }

        /// <summary>
        /// Null unless the current selection settings are clipboard ones; being derived from
        /// SelectionSettings, it stays out of the file.
        /// </summary>
        [XmlIgnore]
        public SelectionSettingsClipboard SelectionSettingsClipboard => _selectionSettings as SelectionSettingsClipboard;

        public Key HotKey { get => _hotKey; set => SetProperty(ref _hotKey, value); }

        public ModifierKeys HotKeyModifiers { get => _hotKeyModifiers; set => SetProperty(ref _hotKeyModifiers, value); }

        public ObservableCollection<EffectSettings> CaptureEffects
        {
            get => _captureEffects;
            set => SetProperty(ref _captureEffects, value);
        }

        public ObservableCollection<string> ShareDestinationIds
        {
            get => _shareDestinationIds;
            set => SetProperty(ref _shareDestinationIds, value);
        }

        public ShareAutoNameSettings ShareAutoNameSettings
        {
            get => _shareAutoNameSettings;
            set => SetProperty(ref _shareAutoNameSettings, value);
        }

        public ShareSettingsFileSave ShareSettingsFileSave
        {
            get => _shareSettingsFileSave;
            set => SetProperty(ref _shareSettingsFileSave, value);
        }

        public ShareSettingsPrinter ShareSettingsPrinter
        {
            get => _shareSettingsPrinter;
            set => SetProperty(ref _shareSettingsPrinter, value);
        }

        /// <summary>The file, FTP and program settings point back at the settings that hold them.</summary>
        public ShareSettingsFile ShareSettingsFile
        {
            get => _shareSettingsFile;
            set
            {
                // The back link is set before SetProperty, even when the same object is assigned
                // again; a null value is stored without touching anything else.
                if (value != null) value.ParentCaptureSettings = this;
                SetProperty(ref _shareSettingsFile, value);
            }
        }

        public ShareSettingsFtp ShareSettingsFtp
        {
            get => _shareSettingsFtp;
            set
            {
                if (value != null) value.ParentCaptureSettings = this;
                SetProperty(ref _shareSettingsFtp, value);
            }
        }

        public ShareSettingsProgram ShareSettingsProgram
        {
            get => _shareSettingsProgram;
            set
            {
                if (value != null) value.ParentCaptureSettings = this;
                SetProperty(ref _shareSettingsProgram, value);
            }
        }

        /// <summary>The external program chosen for the program output.</summary>
        public ProgramOutputSettings ProgramOutput { get => _programOutput; set => SetProperty(ref _programOutput, value); }

        public bool CaptureCursor { get => _captureCursor; set => SetProperty(ref _captureCursor, value); }

        public bool AutoGenerateName { get => _autoGenerateName; set => SetProperty(ref _autoGenerateName, value); }

        public bool EnableWebcam { get => _enableWebcam; set => SetProperty(ref _enableWebcam, value); }

        public bool StartWebcam { get => _startWebcam; set => SetProperty(ref _startWebcam, value); }

        public bool CursorHighlightEnabled { get => _cursorHighlightEnabled; set => SetProperty(ref _cursorHighlightEnabled, value); }

        public bool ClickAnimationEnabled { get => _clickAnimationEnabled; set => SetProperty(ref _clickAnimationEnabled, value); }

        public bool EnableMicrophone { get => _enableMicrophone; set => SetProperty(ref _enableMicrophone, value); }

        public bool EnableSystemAudio { get => _enableSystemAudio; set => SetProperty(ref _enableSystemAudio, value); }

        public bool PreviewInEditor { get => _previewInEditor; set => SetProperty(ref _previewInEditor, value); }

        public bool CopyToClipboard { get => _copyToClipboard; set => SetProperty(ref _copyToClipboard, value); }

        public MultiTrackMode MultiTrackMode { get => _multiTrackMode; set => SetProperty(ref _multiTrackMode, value); }

        public OpenInLocation OpenInLocation { get => _openInLocation; set => SetProperty(ref _openInLocation, value); }

        public PreviewClipShape PipShape { get => _pipShape; set => SetProperty(ref _pipShape, value); }

        public WebcamPlacement SelectedWebcamPlacement
        {
            get => _selectedWebcamPlacement;
            set => SetProperty(ref _selectedWebcamPlacement, value);
        }

        /// <summary>The webcam's aspect ratio in older presets files; their migration reads and writes it.</summary>
        public string WebcamAspectRatio { get => _webcamAspectRatio; set => SetProperty(ref _webcamAspectRatio, value); }

        /// <summary>
        /// These flags are computed from the modes and kept out of the file; having no setters,
        /// they rely on the mode setters to announce their changes.
        /// </summary>
        [XmlIgnore]
        public bool IsImage => CaptureMode == CaptureMode.CaptureModeImage;

        [XmlIgnore]
        public bool IsVideo => CaptureMode == CaptureMode.CaptureModeVideo;

        [XmlIgnore]
        public bool IsAllInOne => CaptureMode == CaptureMode.CaptureModeAllInOne;

        [XmlIgnore]
        public bool IsOcr => SelectionMode == SelectionMode.SelectionModeOcr;

        /// <summary>
        /// Settings marked AutoGenerateName take their display name from their selection mode's
        /// label; others keep the name they were given.
        /// </summary>
        public void GenerateName()
        {
            // Presets without AutoGenerateName keep whatever DisplayName they already have, even
            // null.
            if (!AutoGenerateName)
            {
                return;
            }

            // The enum member's name is the resource key; when the lookup gives null the name
            // itself is used, so SelectionModeOcr would show as "SelectionModeOcr" if no string
            // exists for it.
            DisplayName = Resources.ResourceManager.GetString(SelectionMode.ToString(), Resources.Culture) ?? SelectionMode.ToString();
        }

        /// <summary>A copy that shares no lists or sub-settings with this one.</summary>
        public CaptureSettings Clone()
        {
            // MemberwiseClone copies every field, including the Id and all plain values, so the
            // copy still answers to the source's Id; the lines below replace each reference the
            // two would otherwise share.
            var copy = (CaptureSettings)MemberwiseClone();
            // New lists holding the same effect objects and destination ids, so adding or removing
            // entries on one side leaves the other's list alone.
            copy._captureEffects = new ObservableCollection<EffectSettings>(CaptureEffects);
            copy._shareDestinationIds = new ObservableCollection<string>(ShareDestinationIds);
            // Written to the fields directly, so SetProperty is not called for these while the
            // copy is being built.
            copy._selectionSettings = SelectionSettings?.Clone();
            copy._shareAutoNameSettings = ShareAutoNameSettings?.Clone();
            copy._shareSettingsFileSave = ShareSettingsFileSave?.Clone();
            copy._shareSettingsPrinter = ShareSettingsPrinter?.Clone();
            // These three go through the setters instead, so each cloned object gets
            // ParentCaptureSettings pointing at the copy rather than at this preset.
            copy.ShareSettingsFile = ShareSettingsFile?.Clone();
            copy.ShareSettingsFtp = ShareSettingsFtp?.Clone();
            copy.ShareSettingsProgram = ShareSettingsProgram?.Clone();
            return copy;
        }
    }
}
