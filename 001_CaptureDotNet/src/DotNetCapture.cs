/*
 * Connects the host's capture calls to the capture settings, presets, hotkeys, capture window and
 * one-click window. Most calls that take a preset id resolve it through GetPresetSettings. That
 * lookup tries the view model's temporary preset first, then the one-click settings, then the
 * preset list, and finally falls back to the selected settings. Changes to preset lists and effect
 * lists go through UtilityMethods.CallOnUIThread, while in-place property updates run on the
 * caller's thread. Registration state and the one-click enabled flag are copied into both view
 * models so the capture window and the one-click window agree.
 */
using System;
using System.IO;
using System.Linq;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.DataViewModel;
using CaptureDotNet.OneClick;
using CaptureDotNet.Presets;
using CaptureDotNet.Utils;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Utilities;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet
{
    /// <summary>
    /// Implements all interface functions related to capture
    /// </summary>
    internal sealed class DotNetCapture : ICaptureInterface
    {
        /// <summary>
        /// Full path of the presets XML file in the user settings directory, fixed at construction;
        /// PresetsFileExists checks only this path.
        /// </summary>
        private readonly string _presetsXmlFilePath;
        /// <summary>
        /// Created by the constructor rather than injected, so this object owns the one-click
        /// window for its whole lifetime.
        /// </summary>
        private readonly OneClickWindow _oneClickWnd;
        private readonly ICaptureController _captureController;
        private readonly ICaptureSettingsProvider _captureSettingsProvider;
        private readonly CaptureDotNet.CaptureWindow.ICaptureWindow _captureWindow;
        private readonly CaptureViewModel _captureViewModel;
        private readonly IPresetSerializer _presetSerializer;
        private readonly IHotkey _hotkeys;
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private readonly IModifiedPresetsHandler _modifiedPresetsHandler;
        private readonly IFeatureSwitch _featureSwitch;

        public DotNetCapture(ICaptureSettingsProvider captureSettingsProvider, ICaptureController controller, CaptureDotNet.CaptureWindow.ICaptureWindow captureWindow, 
            CaptureViewModel captureViewModel, IPresetSerializer presetSerializer, IHotkey hotkeys, IRedirect redirect, 
            ISnagitPaths snagitPaths, IParentWindowWrapper parentWindowWrapper, IModifiedPresetsHandler modifiedPresetsHandler, IFeatureSwitch featureSwitch)
        {
            _captureWindow = captureWindow;
            _captureSettingsProvider = captureSettingsProvider;
            _captureController = controller;
            _featureSwitch = featureSwitch;
            // The file name embeds Constants.PresetsXmlVersion, so a presets file written under a
            // different version number is not seen by PresetsFileExists.
            _presetsXmlFilePath = Path.Combine(snagitPaths.UserSettingsDirectory, string.Format("Presets{0}.xml", Constants.PresetsXmlVersion));
            _captureViewModel = captureViewModel;
            _presetSerializer = presetSerializer;
            _hotkeys = hotkeys;
            _parentWindowWrapper = parentWindowWrapper;
            _modifiedPresetsHandler = modifiedPresetsHandler;

            // Registration state is read once here; later changes reach the view models only
            // through RegistrationStatusChanged.
            captureViewModel.IsRegistered = controller.IsRegistered();

            // The one-click view model shares the same controller and settings provider as the
            // capture window, so both act on the same presets.
            var viewModel = new OneClickViewModel(_captureController, captureSettingsProvider, redirect);
            _oneClickWnd = new OneClickWindow(_captureController, viewModel);
        }

        public void SetIsVirtualEnvironment(bool bVirtual)
        {
            _captureViewModel.IsVirtualEnvironment = bVirtual;
        }

        public bool IsVirtualEnvironment()
        {
            return _captureViewModel.IsVirtualEnvironment;
        }

        public CaptureSettings GetCurrentSettings()
        {
            return _captureSettingsProvider.SelectedSettings;
        }

        public CaptureSettings GetCurrentAllInOneSettings()
        {
            return _captureSettingsProvider.AllInOneCaptureSettings;
        }

        public CaptureSettings GetCurrentImageSettings()
        {
            return _captureSettingsProvider.ImageCaptureSettings;
        }

        public CaptureSettings GetCurrentVideoSettings()
        {
            return _captureSettingsProvider.VideoCaptureSettings;
        }

        /// <summary>
        /// Returns the first match in a fixed order: temporary preset, one-click settings, saved
        /// presets, then the selected settings as a fallback.
        /// </summary>
        public CaptureSettings GetPresetSettings(string id)
        {
            if (_captureViewModel.TemporaryPreset != null && _captureViewModel.TemporaryPreset.Id == id)
            {
                return _captureViewModel.TemporaryPreset;
            }
            if (id == _captureSettingsProvider.OneClickCaptureSettings.Id)
            {
                return _captureSettingsProvider.OneClickCaptureSettings;
            }
            // An unknown id never yields null from this expression; it returns the selected
            // settings instead. So any update call given an unmatched id changes the currently
            // selected preset.
            return _captureSettingsProvider.Presets.FirstOrDefault(s => s.Id == id) 
                   ?? _captureSettingsProvider.SelectedSettings;
        }

        /// <summary>
        /// Ignores every preset except the image-mode AllInOne preset. For that preset it strips
        /// None outputs and effects, then makes it the selected settings.
        /// </summary>
        public void UpdateWebcamSettingsFromHUD(CaptureSettings settings)
        {
            //Only AllInOne preset can be modified outside capture window. So settings update required only for AllInOne preset
            if (settings.CaptureMode == CaptureMode.CaptureModeImage && settings.Id == "{AllInOne}")
            {
                settings.CleanupNoneOutputsAndEffects();
                _captureSettingsProvider.SelectCaptureSettings(settings);
            }
        }

        public void UpdateAutoNameSettings(string presetId, ShareAutoNameSettings settings)
        {
            var preset = GetPresetSettings(presetId);
            // Because GetPresetSettings falls back to the selected settings, this branch is
            // skipped only when the selected settings are null too.
            if (preset != null)
            {
                preset.ShareAutoNameSettings = settings;
            }
        }

        public void UpdateFileFormatSettings(string presetId, ShareSettingsFileSave fileFormatSettings)
        {
            // Hands the new values to Copy on the preset's existing save-settings object, which
            // stays attached. The printer settings below are instead replaced by reference.
            GetPresetSettings(presetId)?.ShareSettingsFileSave.Copy(fileFormatSettings);
        }

        public void UpdatePrinterSettings(string presetId, ShareSettingsPrinter printerSettings)
        {
            GetPresetSettings(presetId).ShareSettingsPrinter = printerSettings;
        }

        public void DoOcr(bool previewInEditor, bool detectColors, bool copyToClipboard)
        {
            // The OCR service is resolved from the container at each call; if the container yields
            // null, the call does nothing. The last argument is always true from here.
            Dependency.DependencyContainer.Resolve<IOcr>()?.DoOcr(previewInEditor, detectColors, copyToClipboard, true);
        }

        public void SavePresets()
        {
            // Runs the view model's save command with a null parameter, so saving follows whatever
            // that command does.
            _captureViewModel.SavePresetsCommand.Execute(null);
        }

        public void RegisterHotkeys()
        {
            // Commits a hotkey for each saved preset and for the one-click settings, skipping any
            // whose key is None.
            foreach ( var settings in _captureSettingsProvider.Presets.Concat(new []{_captureSettingsProvider.OneClickCaptureSettings}).Where(s=> s.HotKey != System.Windows.Input.Key.None))
            {
                _hotkeys.CommitHotkey(settings);
                // When a preset uses the same key and modifiers as the global capture hotkey, the
                // global hotkey is cleared so the preset keeps it. For example, if both use
                // Ctrl+Shift+X, the global one becomes None/None.
                if (settings.HotKey == _hotkeys.GlobalHotKey && settings.HotKeyModifiers == _hotkeys.GlobalHotKeyModifiers)
                {
                    _hotkeys.SetGlobalHotkey(System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None);
                }
            }
        }

        public void AddPreset(CaptureSettings settings, int index, bool bModified)
        {
            // Enum.IsDefined rejects any numeric SubFileType that is not a declared FileSubType
            // member. Such a preset is dropped with no error reported.
            if (!Enum.IsDefined(typeof(FileSubType), settings.ShareSettingsFileSave.SubFileType))
            {
                //Do not add preset with incorrect FileSubType to avoid null reference exception during dereferencing SubFileType
                return;
            }
            // None outputs and effects are removed before the preset reaches the list, so the
            // stored copy never carries them.
            settings.CleanupNoneOutputsAndEffects();

            UtilityMethods.CallOnUIThread( () =>
            {
                // An index below zero or above the count appends instead of inserting. With 5
                // presets, index -1 or 6 appends; index 5 inserts at the end, which gives the same
                // result.
                if (index < 0 || index > _captureViewModel.Presets.Count)
                {
                    _captureSettingsProvider.Presets.Add(settings);
                }
                else
                {
                    _captureSettingsProvider.Presets.Insert(index, settings);
                }

                if (bModified)
                {
                    // Modified presets are tracked by display name, not by id.
                    _modifiedPresetsHandler.ModifiedPresets.Add(settings.DisplayName);
                }

                if (settings.HotKey != System.Windows.Input.Key.None)
                {
                    _hotkeys.CommitHotkey(settings);
                }
            });
        }

        public void AddIgnoredLegacyPresetName(string name)
        {
            // Only records the name; nothing here removes or filters presets.
            _modifiedPresetsHandler.IgnoredLegacyPresets.Add(name);
        }

        public PresetGroup GetPresets()
        {
            // Builds a new ObservableCollection from the provider's list, so adding or removing
            // items in the returned group leaves the provider's list unchanged.
            return new PresetGroup {Presets = new System.Collections.ObjectModel.ObservableCollection<CaptureSettings>(_captureSettingsProvider.Presets)};
        }

        public bool PresetsFileExists()
        {
            return File.Exists(_presetsXmlFilePath);
        }

        public void OnGlobalCaptureHotkey()
        {
            _captureViewModel.OnGlobalCaptureHotkey();
        }

        /// <summary>
        /// Imports capture presets and commits their hotkeys
        /// </summary>
        public void ImportPresetsAndProfiles(PresetsProfilesImportFileNames fileNames)
        {
            // ToList evaluates the import once, so the loop's count and indexing stay stable while
            // presets are inserted.
            var presets = _presetSerializer.ImportPresets(fileNames.FileNames).ToList();
            for (int i = 0; i < presets.Count; i++)
            {
                // Inserting at i keeps the import order and places the imports ahead of the
                // existing presets. Existing [A, B] plus imported [X, Y] gives [X, Y, A, B].
                _captureSettingsProvider.Presets.Insert(i, presets[i]);
                // Every imported preset's hotkey is committed here, with no None filter as in
                // RegisterHotkeys.
                _hotkeys.CommitHotkey(presets[i]);
            }
        }

        public void RegistrationStatusChanged()
        {
            // Both windows' view models get the controller's current answer, queried once for
            // each.
            _oneClickWnd.ViewModel.IsRegistered = _captureController.IsRegistered();
            _captureViewModel.IsRegistered = _captureController.IsRegistered();
        }

        public void AddFilterEffect(string presetId, EffectSettingsFilter filterEffect)
        {
            // Each effect Add call finds the preset inside the UI-thread callback and appends the
            // effect to the end of its effect list.
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(filterEffect));
        }

        public void AddBorderEffect(string presetId, EffectSettingsBorder borderEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(borderEffect));
        }

        public void AddShadowEffect(string presetId, EffectSettingsShadow shadowEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(shadowEffect));
        }

        public void AddCaptionEffect(string presetId, EffectSettingsCaption captionEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(captionEffect));
        }

        public void UpdateCaptionEffect(string presetId, int effectIndex, EffectSettingsCaption captionEffect)
        {
            // Replaces the effect at the given index in place on the caller's thread, unlike the
            // Add methods, which run on the UI thread.
            GetPresetSettings(presetId).CaptureEffects[effectIndex] = captionEffect;
        }

        public void AddColorReplacementEffect(string presetId, EffectSettingsColorReplacement effectSettingsColorReplacement)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(effectSettingsColorReplacement));
        }

        public void AddScaleEffect(string presetId, EffectSettingsScale scaleEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(scaleEffect));
        }

        public void AddEdgeEffect(string presetId, EffectSettingsEdge edgeEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(edgeEffect));
        }

        public void AddTrimEffect(string presetId, EffectSettingsTrim trimEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(trimEffect));
        }

        public void AddColorAdjustmentEffect(string presetId, EffectSettingsColorAdjustment colorAdjustmentEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(colorAdjustmentEffect));
        }

        public void AddRotationEffect(string presetId, EffectSettingsRotation rotationEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(rotationEffect));
        }

        public void AddWatermarkEffect(string presetId, EffectSettingsWatermark watermarkEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(watermarkEffect));
        }

        public void SetWatermarkFilePath(string presetId, int effectIndex, string filePath)
        {
            // Nothing changes when the preset resolves to null or when the effect at that index is
            // not a watermark.
            if (GetPresetSettings(presetId)?.CaptureEffects[effectIndex] is EffectSettingsWatermark wSettings)
            {
                wSettings.FilePath = filePath;
            }
        }

        public void AddImageResolutionEffect(string presetId, EffectSettingsImageResolution imageResolutionEffect)
        {
            UtilityMethods.CallOnUIThread(() => GetPresetSettings(presetId).CaptureEffects.Add(imageResolutionEffect));
        }

        public void CleanNoneEffects(string presetId)
        {
            UtilityMethods.CallOnUIThread(() =>
            {
                // The preset is looked up inside the callback, so it reflects the lists as they
                // stand when the UI thread runs it.
                var settings = GetPresetSettings(presetId);
                settings?.CleanupNoneOutputsAndEffects();
            });
        }

        public EffectSettingsFilter GetFilterEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsFilter>(presetId, effectIdx);
        }

        public EffectSettingsBorder GetBorderEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsBorder>(presetId, effectIdx);
        }

        public EffectSettingsShadow GetShadowEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsShadow>(presetId, effectIdx);
        }

        public EffectSettingsCaption GetCaptionEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsCaption>(presetId, effectIdx);
        }

        public EffectSettingsColorReplacement GetColorReplacementEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsColorReplacement>(presetId, effectIdx);
        }

        public EffectSettingsScale GetScaleEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsScale>(presetId, effectIdx);
        }

        public EffectSettingsEdge GetEdgeEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsEdge>(presetId, effectIdx);
        }

        public EffectSettingsTrim GetTrimEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsTrim>(presetId, effectIdx);
        }

        public EffectSettingsColorAdjustment GetColorAdjustmentEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsColorAdjustment>(presetId, effectIdx);
        }

        public EffectSettingsRotation GetRotationEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsRotation>(presetId, effectIdx);
        }

        public EffectSettingsWatermark GetWatermarkEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsWatermark>(presetId, effectIdx);
        }

        public EffectSettingsImageResolution GetImageResolutionEffect(string presetId, int effectIdx)
        {
            return GetEffectAsType<EffectSettingsImageResolution>(presetId, effectIdx);
        }
        
        /// <summary>
        /// Checks the view model's image settings first, then the view model's preset list. Unlike
        /// GetPresetSettings, it does not look at the temporary preset or the one-click settings.
        /// </summary>
        private T GetEffectAsType<T>(string presetId, int effectIdx) where T : class
        {
            if (_captureViewModel.ImageCaptureSettings.Id == presetId)
            {
                return _captureViewModel.ImageCaptureSettings.CaptureEffects[effectIdx] as T;
            }
            // First throws InvalidOperationException when no preset id matches. The as cast
            // returns null when the effect at that index is not a T.
            return _captureViewModel.Presets.First(x => x.Id == presetId).CaptureEffects[effectIdx] as T;
        }

        public void ShowCaptureWindow(bool showActivated)
        {
            _captureViewModel.Show(showActivated);
        }

        public void SaveCaptureUISettings()
        {
            _captureWindow.SaveSettings();
            _oneClickWnd.SaveSettings();
        }

        public void HideCaptureWindow(bool exiting = false)
        {
            _captureWindow.Hide(exiting);
        }

        public void CloseUpdaterWindows()
        {
            _captureViewModel.CloseUpdaterWindows();
        }

        public IntPtr GetTopWindowHwnd()
        {
            return _parentWindowWrapper.Handle;
        }

        public bool IsCaptureWindowVisible()
        {
            return _captureWindow.IsVisible();
        }

        public System.Windows.Rect GetCaptureWindowRect()
        {
            return _captureWindow.GetWindowRect();
        }

        public void SetEnableCamera(bool enable)
        {
            if (_captureViewModel != null)
            {
                _captureViewModel.EnableCamera = enable;
            }
        }

        public void SetFixedRegion(System.Windows.Rect rect)
        {
            // A temporary preset takes precedence over the selected settings. If the chosen
            // preset's selection is not a region selection, the cast yields null and nothing is
            // changed.
            var captureModeTarget = _captureViewModel.TemporaryPreset != null
                                    ? _captureViewModel.TemporaryPreset.SelectionSettings as SelectionSettingsRegion
                                    : _captureSettingsProvider.SelectedSettings.SelectionSettings as SelectionSettingsRegion;

            if (captureModeTarget != null)
            {
                // SetPosition is set before the region is assigned, so the fixed position flag is
                // already on when the new bounds arrive.
                captureModeTarget.SetPosition = true;
                // The int casts truncate toward zero. A rect at Left 10.7 with Width 99.9 becomes
                // Left 10 with Width 99.
                captureModeTarget.Region = new BindableRect { Left = (int)rect.Left, Top = (int)rect.Top, Height = (int)rect.Height, Width = (int)rect.Width };
            }
        }

        public void SetToggledState(string presetId,  bool isToggled)
        {
            var target = GetPresetSettings(presetId);
            // The target comes from GetPresetSettings, so an unknown id toggles the selected
            // settings instead.
            _captureViewModel.SetPresetToggled(target,isToggled );
        }

        public void ShowOneClick(bool bStartupAnimation)
        {
            // A true flag shows the one-click window with the startup animation; false uses a
            // normal start.
            OneClickShowOptions bOptions = bStartupAnimation ? OneClickShowOptions.StartupAnimation : OneClickShowOptions.NormalStart;
            _oneClickWnd.ShowWindow(bOptions);
            // The view model's one-click flag is set only after the window has been asked to show,
            // and HideOneClick clears it the same way.
            _captureViewModel.IsOneClickEnabled = true;
        }

        public void HideOneClick()
        {
            _oneClickWnd.HideWindow();
            _captureViewModel.IsOneClickEnabled = false;
        }

        public void EnableOneClickAutoCollapse(bool bAutoCollapse)
        {
            _oneClickWnd.EnableAutoCollapse = bAutoCollapse;
        }

        public bool IsOneClickVisible()
        {
            return _oneClickWnd.IsVisible;
        }

        public void DisableOneClickUI()
        {
            // UiEnabled only changes the one-click view model; the window stays shown or hidden as
            // it is.
            _oneClickWnd.ViewModel.UiEnabled = false;
        }
        public void EnableOneClickUI()
        {
            _oneClickWnd.ViewModel.UiEnabled = true;
        }
    }
}
