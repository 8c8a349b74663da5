/*
 * Tests how presets are stored, migrated and imported, using a throwaway settings folder. Each
 * test writes or exports preset XML into that folder. It then builds a PresetSerializer around a
 * shared ModifiedPresetsHandler and a FakeHost, and checks what CaptureSettingsManager or
 * ImportPresets produce. FakeHost plays the engine, the registry and both message box factories,
 * recording what it is asked so the assertions can read it back. Every serializer a test builds
 * gets the same handler, so changes it tracks are visible through _handler. Dispose removes the
 * folder recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.DataViewModel;
using CaptureDotNet.Presets;
using PresetSerializer = CaptureDotNet.Presets.PresetSerializer;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace CaptureDotNet.Tests
{
    /// <summary>
    /// The presets file, its migration and preset import, through CaptureSettingsManager,
    /// Presets.PresetSerializer and ModifiedPresetsHandler joined as the container joins them,
    /// over a temporary user settings folder.
    /// </summary>
    public sealed class PresetsTests : IDisposable
    {
        /// <summary>
        /// CreateDirectory returns the DirectoryInfo, so this one initializer both creates the
        /// folder and keeps its full path. The GUID in N format (32 hex digits, no hyphens) gives
        /// each test instance a folder of its own.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "presets-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// One object fills four roles, so every collaborator records into the same lists.
        /// </summary>
        private readonly FakeHost _host = new FakeHost();
        private readonly ModifiedPresetsHandler _handler;

        /// <summary>
        /// The host goes into two parameter positions, as two of the interfaces it implements.
        /// </summary>
        public PresetsTests() => _handler = new ModifiedPresetsHandler(_host, new FileAccessor(), _host);

        /// <summary>
        /// Removes the folder and everything written into it, including a migrated Presets9.xml.
        /// </summary>
        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>A new serializer stands for a new start of the program.</summary>
        private PresetSerializer NewSerializer() => new PresetSerializer(_host,
            new XmlSettingsSerializer<SavedPresets>(new SnagitPaths(_dir), new FileAccessor()),
            new XmlFileSerializer<PresetGroup>(), _handler, _host);

        [Fact]
        public void OlderPresetsFileIsMigratedIntoPresets9()
        {
            // The version 2 file holds a preset named Older, and the version 4 file one named
            // Scanner; only Scanner is expected to be loaded.
            File.WriteAllText(Path.Combine(_dir, "Presets2.xml"), SavedPresetsXml(2, "Older"));
            File.WriteAllText(Path.Combine(_dir, "Presets4.xml"), SavedPresetsXml(4, "Scanner"));

            // No load call follows construction; the assertions read the manager's state directly.
            var manager = new CaptureSettingsManager(NewSerializer(), _host);

            // The newest legacy file wins; its deprecated scanner selection becomes a region one.
            var scanner = manager.Presets.First();
            // Comparing a tuple checks name and mode in one assertion, and a failure shows both
            // values.
            Assert.Equal(("Scanner", SelectionMode.SelectionModeRegion), (scanner.DisplayName, scanner.SelectionMode));
            Assert.IsType<SelectionSettingsRegion>(scanner.SelectionSettings);
            // The XML gives WebcamAspectRatio FourByThree and no PipShape, yet the preset reads
            // back with PipShape Square.
            Assert.Equal(PreviewClipShape.Square, scanner.PipShape);
            // Files before version 5 get the webcam and microphone switched on.
            Assert.Same(manager.VideoCaptureSettings, manager.SelectedSettings);
            // Both flags are false in the written XML, so true here shows migration changed them.
            Assert.True(manager.VideoCaptureSettings.EnableWebcam && manager.VideoCaptureSettings.EnableMicrophone);
            // The file holds one preset, so the count of six includes presets that neither file
            // contains.
            Assert.Equal(6, manager.Presets.Count);
            // The migrated result is written under the current file name in the same folder.
            Assert.True(File.Exists(Path.Combine(_dir, "Presets9.xml")));
            // The user is told which presets were changed, once.
            Assert.EndsWith("\tScanner", _host.Messages.Single());
            // The handler's list is empty after the message, so the same change is not held for
            // reporting again.
            Assert.Empty(_handler.ModifiedPresets);
        }

        [Fact]
        public void PresetFilesAreImported()
        {
            // Sets up two valid preset files, one truncated file and one legacy profile, all in
            // the test folder.
            var first = Path.Combine(_dir, "first.snagpresets");
            var second = Path.Combine(_dir, "second.snagpresets");
            var broken = Path.Combine(_dir, "broken.snagpresets");
            var profile = Path.Combine(_dir, "old.snagprof");
            var serializer = NewSerializer();
            // ExportPresets writes a format that ImportPresets reads, so this file needs no
            // hand-written XML.
            serializer.ExportPresets(new[] { new CaptureSettings { DisplayName = "a1" }, new CaptureSettings { DisplayName = "a2" } }, first);
            // This hand-written file carries the deprecated scanner mode that import has to
            // convert.
            File.WriteAllText(second, "<PresetGroup><Presets><CaptureSettings><DisplayName>b1</DisplayName>" +
                                      "<SelectionMode>SelectionModeScannerCamera</SelectionMode></CaptureSettings></Presets></PresetGroup>");
            // The elements are left unclosed, so parsing this file fails.
            File.WriteAllText(broken, "<PresetGroup><Presets>");

            // Paths are passed in the order first, second, profile, broken.
            var imported = serializer.ImportPresets(new[] { first, second, profile, broken });

            // b1 comes before a1 and a2 although second was passed after first; the profile and
            // the broken file add no presets.
            Assert.Equal(new[] { "b1", "a1", "a2" }, imported.Select(p => p.DisplayName));
            Assert.Equal(SelectionMode.SelectionModeRegion, imported[0].SelectionMode);
            // Only the converted preset b1 is reported as changed.
            Assert.EndsWith("\tb1", _host.Messages.Single());
            // The .snagprof path goes to the host's ImportLegacyProfile rather than being parsed
            // here.
            Assert.Equal(new[] { profile }, _host.ImportedProfiles);
            // The broken file is reported with the import error type and its file name only, and
            // it does not stop the other files loading.
            Assert.Equal((ContextualMessageBoxType.PresetImportError, "broken.snagpresets"), _host.ContextualMessages.Single());
        }

        [Fact]
        public void WithNoPresetsFile_TheModesTakeTheWebcamOnSettingOfTheRegistry()
        {
            // The registry stub answers true only for RegCaptureWebcamOn, and only while this flag
            // is set.
            _host.WebcamOn = true;
            // No file is written first, so the manager finds an empty folder.
            var manager = new CaptureSettingsManager(NewSerializer(), _host);
            // Both the all-in-one settings and the video settings take up the registry value.
            Assert.True(manager.AllInOneCaptureSettings.StartWebcam && manager.VideoCaptureSettings.EnableWebcam);
        }

        /// <summary>
        /// Builds a minimal saved-presets document with the given version and video as the selected
        /// mode, webcam and microphone off. It holds one image preset using the scanner selection
        /// mode and its camera settings.
        /// </summary>
        private static string SavedPresetsXml(int version, string presetName) =>
            $@"<SavedPresets><Version>{version}</Version><SelectedMode>CaptureModeVideo</SelectedMode>
  <Video><CaptureMode>CaptureModeVideo</CaptureMode><EnableWebcam>false</EnableWebcam><EnableMicrophone>false</EnableMicrophone></Video>
  <Presets><CaptureSettings><DisplayName>{presetName}</DisplayName><CaptureMode>CaptureModeImage</CaptureMode>
    <SelectionMode>SelectionModeScannerCamera</SelectionMode><SelectionSettingsScannerCamera><DeviceName>cam</DeviceName></SelectionSettingsScannerCamera>
    <WebcamAspectRatio>FourByThree</WebcamAspectRatio></CaptureSettings></Presets></SavedPresets>";

        /// <summary>The engine, registry and message boxes around the presets, recording what they are asked.</summary>
        private sealed class FakeHost : ICaptureController, IRegistryConfig, IMessageBoxFactory, IMessageBoxFactoryInterop
        {
            /// <summary>
            /// Filled by ImportLegacyProfile, in call order.
            /// </summary>
            public List<string> ImportedProfiles { get; } = new List<string>();
            /// <summary>
            /// Text of each plain message box, in the order shown.
            /// </summary>
            public List<string> Messages { get; } = new List<string>();
            public List<(ContextualMessageBoxType, string)> ContextualMessages { get; } = new List<(ContextualMessageBoxType, string)>();

            public bool WebcamOn { get; set; }

            public void ImportLegacyProfile(string fileName) => ImportedProfiles.Add(fileName);
            /// <summary>
            /// Every other bool registry item reads as false.
            /// </summary>
            public bool GetValue(BoolItem item) => item == BoolItem.RegCaptureWebcamOn && WebcamOn;

            /// <summary>
            /// Answers with the first button's Id, as if the user clicked it, and leaves
            /// do-not-show-again off.
            /// </summary>
            public uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showDoNotShowAgain, out bool doNotShowAgain)
            {
                Messages.Add(message);
                doNotShowAgain = false;
                return buttons[0].Id;
            }

            public void ShowContextualMessageBox(ContextualMessageBoxType type, string details) => ContextualMessages.Add((type, details));

            /// <summary>
            /// Any call to these throws NotSupportedException, so a test that reaches one of them
            /// fails.
            /// </summary>
            public System.Windows.Rect GetJingPosition() => throw new NotSupportedException();
            public void ForegroundWindows() => throw new NotSupportedException();
            public void OneClickAnimationCompleted() => throw new NotSupportedException();
            public string GetSettingsRegistryPath() => throw new NotSupportedException();
            public bool CanRepositionCaptureWindow() => throw new NotSupportedException();
            public bool IsRegistered() => throw new NotSupportedException();
            public string GetAppDataLocalDir() => throw new NotSupportedException();
            public void SelectFixedRegion() => throw new NotSupportedException();
            public string GetLastUsedFileType() => throw new NotSupportedException();
            public string GetFileTypeDisplayName(FileType fileType) => throw new NotSupportedException();
            public void ShowAutoNamingDialog(string presetId, ShareAutoNameSettings autoNameSettings) => throw new NotSupportedException();
            public void SuppressHotkeys(bool suppress) => throw new NotSupportedException();
            public void Capture(CaptureSettings settings) => throw new NotSupportedException();
        }
    }
}
