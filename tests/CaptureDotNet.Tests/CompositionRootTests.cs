using System;
using System.IO;
using System.Linq;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.Presets;
using CaptureEngine;
using ObsaDex.DependencyInjection;
using Selection;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The program's composition: DependencyInjection.Initialize() with the engine's stand-ins, as the
	/// start does, and the services that run without WPF resolved and used through it.
	/// </summary>
	public class CompositionRootTests : IDisposable
	{
		private readonly string _settingsDirectory = Path.Combine(Path.GetTempPath(), "CompositionRootTests-" + Guid.NewGuid().ToString("N"));

		private DependencyContainer Start()
		{
			Utils.DependencyInjection.Initialize();
			var container = Dependency.DependencyContainer;
			EngineStandIns.Register(container, isRegistered: false);
			container.RegisterInstance<ISnagitPaths>(new SnagitPaths(_settingsDirectory));
			return container;
		}

		public void Dispose()
		{
			if (Directory.Exists(_settingsDirectory))
				Directory.Delete(_settingsDirectory, true);
		}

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
			Assert.Same(container.Resolve<IScrollDetector>(), container.Resolve<IScrollDetectorWrapper>());
			Assert.Same(container.Resolve<IScreenBitmap>(), container.Resolve<IScreenBitmapWrapper>());
			Assert.NotSame(container.Resolve<ISelectionProviderWrapper>(), container.Resolve<ISelectionProviderWrapper>());
			Assert.Same(container.Resolve<ICaptureTiming>(), container.Resolve<ICaptureTiming>());
		}

		[Fact]
		public void Initialize_ResolvesTheOtherServicesThatRunWithoutWpf()
		{
			var container = Start();
			Assert.NotNull(container.Resolve<IModifiedPresetsHandler>());
			Assert.NotNull(container.Resolve<IRegistryConfig>());
			Assert.NotNull(container.Resolve<IFileAccessor>());
			Assert.NotNull(container.Resolve<ISimpleSelectionProviderWrapper>());
			Assert.NotNull(container.Resolve<IVideoMemoryInvalidateCacheWrapper>());
			Assert.Same(container.Resolve<IParentWindowWrapper>(), container.Resolve<IParentWindowWrapperInterop>());
		}
	}
}
