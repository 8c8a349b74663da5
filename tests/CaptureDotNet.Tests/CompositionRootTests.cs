/*
 * Builds containers with Start() and checks two things. One is that the settings provider is a
 * single instance holding five presets with the all-in-one one selected. The other is that a user
 * preset, a removed default and a new selection survive SavePresets into Presets9.xml and a fresh
 * container. It then checks which registrations share one object across their concrete type and
 * interfaces, and which give a new object on every resolve.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CaptureDotNet.DataViewModel;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.AudioDevices;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.Presets;
using CaptureDotNet.RecorderUI;
using ObsaDex.DependencyInjection;
using Selection;
using SnagitCommonDotNet.EffectVms;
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
			Assert.Equal(5, provider.Presets.Count);
			// Right after Start() the selection is the all-in-one settings.
			Assert.Same(provider.AllInOneCaptureSettings, provider.SelectedSettings);

			// Every saved part differs from the defaults: window selection with IsActiveWindow, F6
			// with Ctrl+Shift and one watermark effect. Each of these is checked after the reload.
			var mine = new CaptureSettings
			{
				DisplayName = "Mine",
				CaptureMode = CaptureMode.CaptureModeImage,
				SelectionMode = SelectionMode.SelectionModeWindow,
				SelectionSettings = new SelectionSettingsWindow { IsActiveWindow = true },
				HotKey = Key.F6,
				HotKeyModifiers = ModifierKeys.Control | ModifierKeys.Shift
			};
			mine.CaptureEffects.Add(new EffectSettingsWatermark { FilePath = "mark.png" });
			// At the front, so reloaded.Presets[0] finds it only if the saved order is kept.
			provider.Presets.Insert(0, mine);
			// A shipped default the user deleted is not offered again.
			provider.Presets.Remove(provider.Presets.Single(p => p.SelectionMode == SelectionMode.SelectionModeStepCapture));
			// Moving the selection off the all-in-one settings lets the reload show whether the
			// selection itself is saved.
			provider.SelectCaptureSettings(provider.ImageCaptureSettings);
			container.Resolve<IPresetSerializer>().SavePresets(provider);
			Assert.True(File.Exists(Path.Combine(_settingsDirectory, "Presets9.xml")));

			var reloaded = Start().Resolve<ICaptureSettingsProvider>();
			Assert.NotSame(provider, reloaded);
			// The ids match in order, so the user preset comes first and the removed step-capture
			// default stays gone.
			Assert.Equal(provider.Presets.Select(p => p.Id), reloaded.Presets.Select(p => p.Id));
			var back = reloaded.Presets[0];
			Assert.Equal(("Mine", Key.F6, ModifierKeys.Control | ModifierKeys.Shift), (back.DisplayName, back.HotKey, back.HotKeyModifiers));
			Assert.True(Assert.IsType<SelectionSettingsWindow>(back.SelectionSettings).IsActiveWindow);
			Assert.Equal("mark.png", Assert.IsType<EffectSettingsWatermark>(back.CaptureEffects.Single()).FilePath);
			Assert.Same(reloaded.ImageCaptureSettings, reloaded.SelectedSettings);
			// The one-click settings keep their fixed Id through the save and reload.
			Assert.Equal("{OneClickCapture}", reloaded.OneClickCaptureSettings.Id);
		}

		[Fact]
		public void Initialize_MappingsShareTheirSingleton_TypesGiveNewInstances()
		{
			var container = Start();
			// One object is resolved under the concrete type and each interface, so state set
			// through one is seen through the others.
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
			// Two resolves give the same timing object, so it is held as a singleton.
			Assert.Same(container.Resolve<ICaptureTiming>(), container.Resolve<ICaptureTiming>());
			// These two registrations build a new object on each resolve, so nothing is shared
			// between the callers.
			Assert.NotSame(container.Resolve<ISelectionProviderWrapper>(), container.Resolve<ISelectionProviderWrapper>());
			Assert.NotSame(container.Resolve<IOutputterInterop>(), container.Resolve<IOutputterInterop>());
		}
	}
}
