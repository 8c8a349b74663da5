/*
 * Fills the shared dependency container at startup. Initialize creates the container first, then
 * registers the capture services, the selection services and a few more, and ends with the library
 * and common registrations. Many concrete types are registered once with RegisterSingleton and
 * then named in several RegisterMapping calls, one per interface they serve. In each of these
 * groups the concrete registration comes before the mappings that refer to it. Other services use
 * RegisterType instead.
 */
using Library;
using Selection;
using ObsaDex.Win32;
using static ObsaDex.DependencyInjection.Dependency;

namespace CaptureDotNet.Utils
{
	public static class DependencyInjection
	{
		/// <summary>
		/// Initialize calls this before any registration below.
		/// </summary>
		public static void InitializeContainer()
		{
			SnagitCommonDotNet.Utilities.DependencyInjection.CreateContainer();
		}

		public static void Initialize()
		{
			InitializeContainer();

			#region Register Capture Dependencies
			// CaptureViewModel is registered as itself first, then mapped to IEffectPreviewer on
			// the next line.
			DependencyContainer.RegisterSingleton<CaptureWindow.CaptureViewModel>();
			DependencyContainer.RegisterMapping<SnagitCommonDotNet.EffectVms.IEffectPreviewer, CaptureWindow.CaptureViewModel>();
			// HardwareDeviceManager is registered once and then mapped to three interfaces:
			// hardware devices, audio devices and the hardware interop interface.
			DependencyContainer.RegisterSingleton<Capture_UI.HardwareDeviceManager>();
			DependencyContainer.RegisterMapping<Capture_UI.IHardwareDevices, Capture_UI.HardwareDeviceManager>();
			DependencyContainer.RegisterMapping<AudioDevices.IAudioDevices, Capture_UI.HardwareDeviceManager>();
			DependencyContainer.RegisterMapping<Capture_UI.IHardwareDevicesInterop, Capture_UI.HardwareDeviceManager>();
			DependencyContainer.RegisterSingleton<RecorderUI.IRecorderUIInterop, RecorderUI.RecordingUIContext>();
			DependencyContainer.RegisterSingleton<SnagitCommonDotNet.Utilities.IDotNetAppUtils, CaptureDotNetAppUtils>();
			DependencyContainer.RegisterSingleton<Capture_UI.ICaptureSettingsProvider, Capture_UI.CaptureSettingsManager>();
			DependencyContainer.RegisterSingleton<ICaptureInterface, DotNetCapture>();
			DependencyContainer.RegisterSingleton<Presets.IPresetSerializer, Presets.PresetSerializer>();
			// CaptureHotkeys is registered once and mapped to both IHotkey and
			// IInteropHotkeyUpdater.
			DependencyContainer.RegisterSingleton<CaptureHotkeys>();
			DependencyContainer.RegisterMapping<IHotkey, CaptureHotkeys>();
			DependencyContainer.RegisterMapping<IInteropHotkeyUpdater, CaptureHotkeys>();
			DependencyContainer.RegisterSingleton<RecorderUI.PreviewWindow.IPreviewWindowHelper, RecorderUI.PreviewWindow.PreviewWindowHelper>();
			DependencyContainer.RegisterSingleton<RecorderUI.PreviewWindow.ICameraPreviewHelper, RecorderUI.PreviewWindow.CameraPreviewHelper>();
			DependencyContainer.RegisterSingleton<IScreenCapturing, ScreenCapturing>();
			DependencyContainer.RegisterSingleton<RecorderUI.IUIFactory, RecorderUI.UIFactory>();
			// AudioControlsVm is given as both the service type and the implementation type, so
			// callers resolve the concrete view model directly.
			DependencyContainer.RegisterSingleton<RecorderUI.AudioControls.AudioControlsVm, RecorderUI.AudioControls.AudioControlsVm>();
			// CaptureWindowWrapper is registered once and then mapped to ICaptureWindow.
			DependencyContainer.RegisterSingleton<CaptureWindow.CaptureWindowWrapper>();
			DependencyContainer.RegisterMapping<CaptureWindow.ICaptureWindow, CaptureWindow.CaptureWindowWrapper>();
			// RecorderStateListener is registered once and mapped to both the plain listener
			// interface and the interop listener interface.
			DependencyContainer.RegisterSingleton<RecorderUI.RecorderStateListener>();
			DependencyContainer.RegisterMapping<RecorderUI.IRecorderStateListener, RecorderUI.RecorderStateListener>();
			DependencyContainer.RegisterMapping<RecorderUI.IRecorderStateListenerInterop, RecorderUI.RecorderStateListener>();
			// The capture block ends with RegisterType entries for the panoramic HUD, progress
			// window, video space warning dialog and outputter.
			DependencyContainer.RegisterType<RecorderUI.HUD.Panoramic.IPanoramicHUD, RecorderUI.HUD.Panoramic.PanoramicCaptureHUD>();
			// ProgressWindowWrapper appears under two interfaces through two separate RegisterType
			// calls, not through the singleton-plus-mapping pattern used above.
			DependencyContainer.RegisterType<ProgressWindow.IInteropProgressWindow, ProgressWindow.ProgressWindowWrapper>();
			DependencyContainer.RegisterType<ProgressWindow.IProgressWindow, ProgressWindow.ProgressWindowWrapper>();
			DependencyContainer.RegisterType<RecorderUI.IVideoSpaceWarningDialog, RecorderUI.VideoSpaceWarningDialog>();
			DependencyContainer.RegisterType<SnagitCommonDotNet.Outputs.IOutputterInterop, Sharing.CaptureOutputter>();
			#endregion

			#region Register Selection Dependencies
			// Selection services: the two selection provider wrappers and the cache wrapper use
			// RegisterType, and the scroll detector and screen bitmap wrappers are singletons with
			// two mappings each.
			DependencyContainer.RegisterType<ISelectionProviderWrapper, SelectionProviderWrapper>();
			DependencyContainer.RegisterType<ISimpleSelectionProviderWrapper, SimpleSelectionProviderWrapper>();
			DependencyContainer.RegisterSingleton<ScrollDetectorWrapper>();
			DependencyContainer.RegisterMapping<IScrollDetector, ScrollDetectorWrapper>();
			DependencyContainer.RegisterMapping<IScrollDetectorWrapper, ScrollDetectorWrapper>();
			DependencyContainer.RegisterType<IVideoMemoryInvalidateCacheWrapper, VideoMemoryInvalidateCacheWrapper>();
			DependencyContainer.RegisterSingleton<ScreenBitmapWrapper>();
			DependencyContainer.RegisterMapping<IScreenBitmap, ScreenBitmapWrapper>();
			DependencyContainer.RegisterMapping<IScreenBitmapWrapper, ScreenBitmapWrapper>();
			DependencyContainer.RegisterSingleton<ICaptureTiming, CaptureTiming>();
			#endregion

			// Remaining services: preset handling, tool themes, click effects, the step capture
			// HUD, the capturing notice, the masking warning and the screen draw history.
			DependencyContainer.RegisterSingleton<Presets.IModifiedPresetsHandler, Presets.ModifiedPresetsHandler>();
			DependencyContainer.RegisterType<SnagitCommonDotNet.ToolThemes.IMinimalToolThemeData, SnagitCommonDotNet.ToolThemes.MinimalToolThemeData>();
            DependencyContainer.RegisterType<SnagitCommonDotNet.ToolThemes.IMinimalToolThemeUtils, SnagitCommonDotNet.ToolThemes.MinimalToolThemeUtils>();
			DependencyContainer.RegisterType<RecorderUI.ScreenDraw.IClickEffects, RecorderUI.ScreenDraw.ClickEffectHelper>();
			DependencyContainer.RegisterSingleton<RecorderUI.StepCaptureHUD.IStepCaptureHud, RecorderUI.StepCaptureHUD.StepCaptureHudWrapper>();
			DependencyContainer.RegisterSingleton<Tutorial.ICapturingNotice, Tutorial.CapturingNotice>();
			DependencyContainer.RegisterSingleton<IRemoteMaksingWarning, RemoteMaskingWarning>();
			DependencyContainer.RegisterSingleton<RecorderUI.ScreenDraw.IScreenDrawAnnotationHistory, RecorderUI.ScreenDraw.ScreenDrawAnnotationHistory>();
			// The library and common registrations run last, and the common call is passed the
			// same DependencyContainer used above.
			Library.DependencyInjection.RegisterLibraryDependencies();
			SnagitCommonDotNet.Utilities.DependencyInjection.RegisterCommon(DependencyContainer);
		}
	}
}
