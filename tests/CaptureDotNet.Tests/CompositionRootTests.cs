using System;
using System.IO;
using System.Linq;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.AudioDevices;
using CaptureDotNet.Presets;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.AudioControls;
using CaptureDotNet.RecorderUI.PreviewWindow;
using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.Tutorial;
using CaptureEngine;
using ObsaDex.DependencyInjection;
using Selection;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The program's composition: DependencyInjection.Initialize() with the engine's stand-ins, as the
	/// start does, and the services that run without WPF resolved and used through it.
	/// </summary>
	public class CompositionRootTests : ProgramContainer
	{
		[Fact]
		public void Initialize_SettingsProviderLoadsDefaultPresets_SavedPresetsComeBackInANewContainer()
		{
			var container = Start();
			var provider = container.Resolve<ICaptureSettingsProvider>();
			Assert.Same(provider, container.Resolve<ICaptureSettingsProvider>());
			Assert.NotEmpty(provider.Presets);

			container.Resolve<IPresetSerializer>().SavePresets(provider);
			Assert.True(File.Exists(Path.Combine(_settingsDirectory, "Presets9.xml")));

			var reloaded = Start().Resolve<ICaptureSettingsProvider>();
			Assert.NotSame(provider, reloaded);
			Assert.Equal(provider.Presets.Select(p => p.DisplayName), reloaded.Presets.Select(p => p.DisplayName));
		}

		[Fact]
		public void Initialize_MappingsShareTheirSingleton_TypesGiveNewInstances()
		{
			var container = Start();
			var hotkeys = container.Resolve<CaptureHotkeys>();
			Assert.Same(hotkeys, container.Resolve<IHotkey>());
			Assert.Same(hotkeys, container.Resolve<IInteropHotkeyUpdater>());
			var devices = container.Resolve<HardwareDeviceManager>();
			Assert.Same(devices, container.Resolve<IHardwareDevices>());
			Assert.Same(devices, container.Resolve<IAudioDevices>());
			Assert.Same(devices, container.Resolve<IHardwareDevicesInterop>());
			Assert.Same(container.Resolve<IRecorderStateListener>(), container.Resolve<IRecorderStateListenerInterop>());
			Assert.Same(container.Resolve<IScrollDetector>(), container.Resolve<IScrollDetectorWrapper>());
			Assert.Same(container.Resolve<IScreenBitmap>(), container.Resolve<IScreenBitmapWrapper>());
			Assert.Same(container.Resolve<IParentWindowWrapper>(), container.Resolve<IParentWindowWrapperInterop>());
			Assert.Same(container.Resolve<ICaptureTiming>(), container.Resolve<ICaptureTiming>());
			Assert.NotSame(container.Resolve<ISelectionProviderWrapper>(), container.Resolve<ISelectionProviderWrapper>());
			Assert.NotSame(container.Resolve<IOutputterInterop>(), container.Resolve<IOutputterInterop>());
		}

		/// <summary>The rest of the registrations that run without WPF; the others need PresentationFramework to load.</summary>
		[Fact]
		public void Initialize_ResolvesTheOtherServicesThatRunWithoutWpf()
		{
			var container = Start();
			Assert.NotNull(container.Resolve<IModifiedPresetsHandler>());
			Assert.NotNull(container.Resolve<AudioControlsVm>());
			Assert.NotNull(container.Resolve<IPreviewWindowHelper>());
			Assert.NotNull(container.Resolve<IVideoSpaceWarningDialog>());
			Assert.NotNull(container.Resolve<ICapturingNotice>());
			Assert.NotNull(container.Resolve<Utils.IRemoteMaksingWarning>());
			Assert.NotNull(container.Resolve<IScreenDrawAnnotationHistory>());
			Assert.NotNull(container.Resolve<ISimpleSelectionProviderWrapper>());
			Assert.NotNull(container.Resolve<IVideoMemoryInvalidateCacheWrapper>());
		}
	}
}
