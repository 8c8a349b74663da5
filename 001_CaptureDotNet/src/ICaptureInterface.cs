/*
 * Declares the calls a host makes into the capture UI: reading the current, per-mode and stored
 * settings, updating and adding presets and their effects, hotkeys, the capture window and the
 * one-click panel. Presets are named by a string preset id, and existing effects by that id plus
 * an index. Program shows one order of use: it registers the hotkeys, shows the one-click panel
 * and then the capture window, and calls SavePresets and SaveCaptureUISettings when the first
 * application window is closing.
 */
using System;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.DataViewModel;
using SnagitCommonDotNet.EffectVms;

namespace CaptureDotNet
{
    /// <summary>
    /// What the host calls on the capture UI: settings, presets, effects, hotkeys, the capture
    /// window and the one-click panel (DotNetCapture).
    /// </summary>
    public interface ICaptureInterface
    {
        void SetIsVirtualEnvironment(bool bVirtual);
        bool IsVirtualEnvironment();
        CaptureSettings GetCurrentSettings();
        CaptureSettings GetCurrentAllInOneSettings();
        CaptureSettings GetCurrentImageSettings();
        CaptureSettings GetCurrentVideoSettings();
        CaptureSettings GetPresetSettings(string id);
        void UpdateWebcamSettingsFromHUD(CaptureSettings settings);
        void UpdateAutoNameSettings(string presetId, ShareAutoNameSettings settings);
        void UpdateFileFormatSettings(string presetId, ShareSettingsFileSave fileFormatSettings);
        void UpdatePrinterSettings(string presetId, ShareSettingsPrinter printerSettings);
        void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard);
        /// <summary>
        /// Program calls this and SaveCaptureUISettings from the Closing handler of the first
        /// application window, while every window is still open.
        /// </summary>
        void SavePresets();
        /// <summary>
        /// Program calls this before the one-click panel and the capture window are shown.
        /// </summary>
        void RegisterHotkeys();
        void AddPreset(CaptureSettings settings, int index, bool bModified);
        void AddIgnoredLegacyPresetName(string name);
        PresetGroup GetPresets();
        bool PresetsFileExists();
        void OnGlobalCaptureHotkey();
        void ImportPresetsAndProfiles(PresetsProfilesImportFileNames fileNames);
        void RegistrationStatusChanged();
        void AddFilterEffect(string presetId, EffectSettingsFilter filterEffect);
        void AddBorderEffect(string presetId, EffectSettingsBorder borderEffect);
        void AddShadowEffect(string presetId, EffectSettingsShadow shadowEffect);
        void AddCaptionEffect(string presetId, EffectSettingsCaption captionEffect);
        /// <summary>
        /// Unlike the Add calls, this and SetWatermarkFilePath name an existing effect by its index
        /// as well as the preset id.
        /// </summary>
        void UpdateCaptionEffect(string presetId, int effectIndex, EffectSettingsCaption captionEffect);
        void AddColorReplacementEffect(string presetId, EffectSettingsColorReplacement effectSettingsColorReplacement);
        void AddScaleEffect(string presetId, EffectSettingsScale scaleEffect);
        void AddEdgeEffect(string presetId, EffectSettingsEdge edgeEffect);
        void AddTrimEffect(string presetId, EffectSettingsTrim trimEffect);
        void AddColorAdjustmentEffect(string presetId, EffectSettingsColorAdjustment colorAdjustmentEffect);
        void AddRotationEffect(string presetId, EffectSettingsRotation rotationEffect);
        void AddWatermarkEffect(string presetId, EffectSettingsWatermark watermarkEffect);
        void SetWatermarkFilePath(string presetId, int effectIndex, string filePath);
        void AddImageResolutionEffect(string presetId, EffectSettingsImageResolution imageResolutionEffect);
        void CleanNoneEffects(string presetId);
        /// <summary>
        /// Each getter takes the preset id and the effect's index; its return type names the kind
        /// of effect expected at that index.
        /// </summary>
        EffectSettingsFilter GetFilterEffect(string presetId, int effectIdx);
        EffectSettingsBorder GetBorderEffect(string presetId, int effectIdx);
        EffectSettingsShadow GetShadowEffect(string presetId, int effectIdx);
        EffectSettingsCaption GetCaptionEffect(string presetId, int effectIdx);
        EffectSettingsColorReplacement GetColorReplacementEffect(string presetId, int effectIdx);
        EffectSettingsScale GetScaleEffect(string presetId, int effectIdx);
        EffectSettingsEdge GetEdgeEffect(string presetId, int effectIdx);
        EffectSettingsTrim GetTrimEffect(string presetId, int effectIdx);
        EffectSettingsColorAdjustment GetColorAdjustmentEffect(string presetId, int effectIdx);
        EffectSettingsRotation GetRotationEffect(string presetId, int effectIdx);
        EffectSettingsWatermark GetWatermarkEffect(string presetId, int effectIdx);
        EffectSettingsImageResolution GetImageResolutionEffect(string presetId, int effectIdx);
        void ShowCaptureWindow(bool showActivated);
        void SaveCaptureUISettings();
        /// <summary>
        /// The exiting flag defaults to false; ICaptureWindow.Hide takes the same flag.
        /// </summary>
        void HideCaptureWindow(bool exiting = false);
        void CloseUpdaterWindows();
        IntPtr GetTopWindowHwnd();
        bool IsCaptureWindowVisible();
        System.Windows.Rect GetCaptureWindowRect();
        void SetEnableCamera(bool enable);
        void SetFixedRegion(System.Windows.Rect rect);
        void SetToggledState(string presetId, bool isToggled);
        /// <summary>
        /// Program passes true here at startup.
        /// </summary>
        void ShowOneClick(bool bStartupAnimation);
        void HideOneClick();
        void EnableOneClickAutoCollapse(bool bAutoCollapse);
        bool IsOneClickVisible();
        void DisableOneClickUI();
        void EnableOneClickUI();
    }
}
