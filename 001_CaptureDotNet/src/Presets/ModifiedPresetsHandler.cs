/*
 * Rewrites saved and imported preset XML so settings from older formats fit the current ones, and
 * reports to the user which named presets were changed. UpdateDeprecatedFeaturesInPresetsFile
 * works on the main presets file in version-gated steps and writes it back.
 * ReadAndUpdateImportedPresetFile applies the selection-mode step to an imported group and returns
 * the text. Both add display names to ModifiedPresets through the shared node updater.
 * ShowModifiedPresets later turns the collected names into one message box and empties the lists,
 * so it belongs after the updates. Neither parser lets an exception escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.Presets
{
    internal sealed class ModifiedPresetsHandler : IModifiedPresetsHandler
    {
        /// <summary>
        /// Filled by the node updater as presets are changed, and emptied only by
        /// ShowModifiedPresets.
        /// </summary>
        public List<string> ModifiedPresets { get; } = new List<string>();

        public List<string> IgnoredLegacyPresets { get; } = new List<string>();

        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IFileAccessor _fileAccessor;
        private readonly IRegistryConfig _registry;

        public ModifiedPresetsHandler(
            IMessageBoxFactory messageBoxFactory,
            IFileAccessor fileAccessor,
            IRegistryConfig registryConfig)
        {
            _messageBoxFactory = messageBoxFactory;
            _fileAccessor = fileAccessor;
            _registry = registryConfig;
        }

        /// <summary>
        /// Builds up to two sections, each a resource heading followed by tab-indented names joined
        /// by a newline and a tab. For example, names A and B become A, newline, tab, B. A blank
        /// line separates the sections only when both are present.
        /// </summary>
        public void ShowModifiedPresets()
        {
            var message = string.Empty;

            if (ModifiedPresets.Count > 0)
            {
                message = $"{Resources.ModifiedPresetsMessage}\n\n\t{ModifiedPresets.Aggregate((i, j) => i + "\n\t" + j)}";
            }

            if (IgnoredLegacyPresets.Count > 0)
            {
                if (message != string.Empty)
                {
                    message += "\n\n";
                }

                message += $"{Resources.IgnoredPresetMessage}\n\n\t{IgnoredLegacyPresets.Aggregate((i, j) => i + "\n\t" + j)}";
            }

            // Nothing was collected, so no box is shown and the lists are left as they are.
            if (message == string.Empty)
            {
                return;
            }

            // The lists are cleared before the box is shown, so a later call does not report the
            // same names again.
            ModifiedPresets.Clear();
            IgnoredLegacyPresets.Clear();

            // Pending UI messages are processed before the modal box opens.
            UIMessageProcessor.DoEvents();

            _messageBoxFactory.ShowMessageBox(message, 
                Resources.ModifiedPresetsTitle, new List<ButtonInfo> { new ButtonInfo(Resources.Ok, 0U, false, true) }, 
                false, out bool _);
        }

		/// <summary>
		/// Returns without writing when the file is empty, the SavedPresets root is missing, or
		/// Version is not an integer. Otherwise the steps below run cumulatively by version, and
		/// the document is written back reformatted even when no step applied. Version 3 gets all
		/// three steps, version 5 only the pip shape step, and version 6 none.
		/// </summary>
		public void UpdateDeprecatedFeaturesInPresetsFile(string presetsXmlFilePath)
        {
            var xmlFileContent = _fileAccessor.ReadAllText(presetsXmlFilePath);

            if (string.IsNullOrEmpty(xmlFileContent))
            {
                return;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // PreventXXE is applied to the document before LoadXml, so it governs this parse.
                PreventXXEUtils.PreventXXE(doc);
                doc.LoadXml(xmlFileContent);

                XmlNode savedPresetsNode = doc.SelectSingleNode("SavedPresets");
                if (savedPresetsNode == null ||
                    !int.TryParse(savedPresetsNode.SelectSingleNode("Version")?.InnerText, out int version))
                {
                    return;
                }

                if (version <= 4)
                {
                    // update deprecated scanner camera selection setting to new region selection
                    XmlNode imageNode = savedPresetsNode.SelectSingleNode("Image");
                    if (imageNode != null)
                    {
                        // The top-level Image settings use isPreset false, so a change there is
                        // not listed by name.
                        UpdateDeprecatedFeaturesInCaptureSettingsXmlNode(imageNode, false);
                    }

                    XmlNode presets = savedPresetsNode.SelectSingleNode("Presets");
                    if (presets != null)
                    {
                        foreach (XmlNode preset in presets)
                        {
                            UpdateDeprecatedFeaturesInCaptureSettingsXmlNode(preset);
                        }
                    }
                }

                // When this registry flag is true, the webcam defaults step is skipped for old
                // files.
                var showDisableRevertedTemporarily = _registry.GetValue(BoolItem.EnableAllPreviewRevertTemporarily);
                if (version < 5 && !showDisableRevertedTemporarily)
                {
                    // Enable audio/webcam on the main capture settings when upgrading from older versions.
                    XmlNode allInOne = savedPresetsNode.SelectSingleNode("AllInOne");
                    if (allInOne != null)
                    {
                        UpdateCaptureSettingsToDefaultWebcamOn(allInOne);
                    }

                    XmlNode video = savedPresetsNode.SelectSingleNode("Video");
                    if (video != null)
                    {
                        UpdateCaptureSettingsToDefaultWebcamOn(video);
                    }

                    XmlNode oneClick = savedPresetsNode.SelectSingleNode("OneClick");
                    if (oneClick != null)
                    {
                        UpdateCaptureSettingsToDefaultWebcamOn(oneClick);
                    }
                }

                if (version < 6) 
                {
                    // Set the webcam overlay shape to square if the current aspect is 4:3, else to rectangle.
                    XmlNode presets = savedPresetsNode.SelectSingleNode("Presets");
                    if (presets != null)
                    {
                        foreach (XmlNode preset in presets)
                        {
                            // The document is passed so that a missing PipShape element can be
                            // created in it.
                            DefaultToRectangularPip(doc, preset);
                        }
                    }
                }

                // This line is reached only when parsing and every step succeeded. An exception
                // anywhere above skips the write and is discarded by the catch.
                _fileAccessor.WriteAllText(presetsXmlFilePath, XmlDocumentToString(doc));
            }
            catch
            {
                // nop; we tried.
            }
        }

		/// <summary>
		/// Unlike the saved-file path, there is no version check: every child of
		/// PresetGroup/Presets goes through the selection-mode update. The raw text is returned
		/// unchanged when it is empty, when that path is missing, or on any exception. Otherwise
		/// the reformatted document is returned, and the file on disk is not touched.
		/// </summary>
		public string ReadAndUpdateImportedPresetFile(string importedPresetsXmlFilePath)
        {
            var rawContent = _fileAccessor.ReadAllText(importedPresetsXmlFilePath);

            if (string.IsNullOrEmpty(rawContent))
            {
                return rawContent;
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                PreventXXEUtils.PreventXXE(doc);
                doc.LoadXml(rawContent);

                var presetsNode = doc.SelectSingleNode("PresetGroup")?.SelectSingleNode("Presets");
                if (presetsNode == null)
                {
                    return rawContent;
                }

                foreach (XmlNode preset in presetsNode)
                {
                    UpdateDeprecatedFeaturesInCaptureSettingsXmlNode(preset);
                }

                return XmlDocumentToString(doc);
            }
            catch
            {
                return rawContent;
            }
        }

        /// <summary>
        /// The using block disposes the writer, which flushes its output into the StringBuilder
        /// before ToString runs. Output uses two-space indentation and CRLF line breaks.
        /// NewLineHandling.Replace also normalizes newlines inside content to CRLF.
        /// </summary>
        private static string XmlDocumentToString(XmlDocument xmlDoc)
        {
            var sb = new StringBuilder();
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace
            };
            using (var writer = XmlWriter.Create(sb, settings))
            {
                xmlDoc.Save(writer);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Acts only when the SelectionMode text is exactly SelectionModeScannerCamera, compared
        /// case-sensitively. It then becomes SelectionModeRegion and the first
        /// SelectionSettingsScannerCamera child, if any, is removed. For presets with a non-empty
        /// DisplayName, the name is recorded for ShowModifiedPresets. Nodes with any other mode are
        /// left untouched.
        /// </summary>
        private void UpdateDeprecatedFeaturesInCaptureSettingsXmlNode(XmlNode captureSettingsNode, bool isPreset = true)
        {
            var selectionModeNode = captureSettingsNode.SelectSingleNode("SelectionMode");
            if (selectionModeNode != null)
            {
                if (selectionModeNode.InnerText == "SelectionModeScannerCamera")
                {
                    selectionModeNode.InnerText = "SelectionModeRegion";

                    XmlNode selectionSettingsNode = captureSettingsNode.SelectSingleNode("SelectionSettingsScannerCamera");
                    if (selectionSettingsNode != null)
                    {
                        captureSettingsNode.RemoveChild(selectionSettingsNode);
                    }

                    if (isPreset)
                    {
                        string displayName = captureSettingsNode.SelectSingleNode("DisplayName")?.InnerText;
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            ModifiedPresets.Add(displayName);
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Only overwrites elements that already exist; a missing element, such as an absent
        /// StartWebcam, is not created.
        /// </summary>
        private void UpdateCaptureSettingsToDefaultWebcamOn(XmlNode captureSettingsNode)
        {
            var enableMicrophoneNode = captureSettingsNode.SelectSingleNode("EnableMicrophone");
            if (enableMicrophoneNode != null)
            {
                enableMicrophoneNode.InnerText = "true";
            }

            var enableWebcamNode = captureSettingsNode.SelectSingleNode("EnableWebcam");
            if (enableWebcamNode != null)
            {
                enableWebcamNode.InnerText = "true";
            }

            var startWebcamNode = captureSettingsNode.SelectSingleNode("StartWebcam");
            if (startWebcamNode != null)
            {
                startWebcamNode.InnerText = "true";
            }

            var webcamPlacementNode = captureSettingsNode.SelectSingleNode("SelectedWebcamPlacement");
            if (webcamPlacementNode != null)
            {
                webcamPlacementNode.InnerText = "BottomRight";
            }

            var webcamAspectRatioNode = captureSettingsNode.SelectSingleNode("WebcamAspectRatio");
            if (webcamAspectRatioNode != null)
            {
                webcamAspectRatioNode.InnerText = "SixteenByNine";
            }
        }

        /// <summary>
        /// Unlike the webcam update, this creates PipShape when it is absent and appends it as the
        /// last child. The value is Square only when WebcamAspectRatio reads exactly FourByThree. A
        /// missing ratio or any other value, such as SixteenByNine, gives Rectangle.
        /// </summary>
        private void DefaultToRectangularPip(XmlDocument doc, XmlNode captureSettingsNode)
        {
            var pipShapeNode = captureSettingsNode.SelectSingleNode("PipShape");
            if (pipShapeNode == null)
            {
                pipShapeNode = doc.CreateElement("PipShape");
                captureSettingsNode.AppendChild(pipShapeNode);
            }

            var aspectRatioNode = captureSettingsNode.SelectSingleNode("WebcamAspectRatio");
            pipShapeNode.InnerText = aspectRatioNode?.InnerText == "FourByThree" ? "Square" : "Rectangle";
        }

    }
}
