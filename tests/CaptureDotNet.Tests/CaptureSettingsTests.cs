/*
 * Checks how CaptureSettings swaps its selection-settings type as the modes change, and how the
 * settings provider and the capture view model handle an all-in-one settings object set to image
 * mode. Also checks that such a selection survives a save, and that a WebcamAspectRatio set after
 * migrating a Presets4.xml file survives a save. Each test that needs services calls Start() from
 * the ProgramContainer base. A later Start() builds another container whose provider reads what
 * the earlier one saved with SavePresets.
 */
using System.Collections.Generic;
using System.IO;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.DataViewModel;
using CaptureDotNet.Presets;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The capture settings that the engine's calls (DotNetCapture) use, through the container's settings
	/// provider and capture view model, and the presets file keeping what its migration writes.
	/// </summary>
	public class CaptureSettingsTests : ProgramContainer
	{
		[Fact]
		public void SelectionSettings_TakeTheTypeTheModesMapTo()
		{
			// A new image-mode object starts with region selection settings, and that instance is
			// the one later compared by reference.
			var settings = new CaptureSettings { CaptureMode = CaptureMode.CaptureModeImage };
			var region = Assert.IsType<SelectionSettingsRegion>(settings.SelectionSettings);
			// OCR shares the region type: the settings are kept.
			settings.SelectionMode = SelectionMode.SelectionModeOcr;
			Assert.Same(region, settings.SelectionSettings);
			// Window selection replaces the region object with a window-type one.
			settings.SelectionMode = SelectionMode.SelectionModeWindow;
			Assert.IsType<SelectionSettingsWindow>(settings.SelectionSettings);
			// Changing only the capture mode also swaps the type: window selection in video mode
			// maps to SelectionSettingsForVideoWindowDM.
			settings.CaptureMode = CaptureMode.CaptureModeVideo;
			Assert.IsType<SelectionSettingsForVideoWindowDM>(settings.SelectionSettings);
			// Fullscreen maps to no selection settings at all, so the property becomes null.
			settings.SelectionMode = SelectionMode.SelectionModeFullscreen;
			Assert.Null(settings.SelectionSettings);
		}

		/// <summary>
		/// DotNetCapture.UpdateWebcamSettingsFromHUD hands the provider all-in-one settings in image mode.
		/// </summary>
		[Fact]
		public void AllInOneSettingsInImageMode_TakeTheAllInOneSlot_TheCaptureWindowFollows()
		{
			var container = Start();
			// Registered before the view model is resolved, so the container builds the view model
			// around this window.
			container.RegisterInstance<ICaptureWindow>(new FakeWindow());
			var viewModel = container.Resolve<CaptureViewModel>();
			var provider = container.Resolve<ICaptureSettingsProvider>();
			var image = provider.ImageCaptureSettings;
			var changed = new List<string>();
			viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

			// A clone is a new instance, so the Same checks below prove the provider stores this
			// very object rather than copying values into an existing slot.
			var fromHud = provider.AllInOneCaptureSettings.Clone();
			fromHud.CaptureMode = CaptureMode.CaptureModeImage;
			provider.SelectCaptureSettings(fromHud);
			Assert.Same(fromHud, provider.AllInOneCaptureSettings);
			Assert.Same(image, provider.ImageCaptureSettings);
			Assert.Same(fromHud, viewModel.SelectedSettings);
			// Index 0 is expected even though CaptureMode is image, because the object went into
			// the all-in-one slot.
			Assert.Equal(0, viewModel.SelectedModeIndex);

			// A plain image-mode object goes to the image slot instead, and the view model exposes
			// it.
			var otherImage = new CaptureSettings { CaptureMode = CaptureMode.CaptureModeImage };
			provider.SelectCaptureSettings(otherImage);
			Assert.Same(otherImage, viewModel.ImageCaptureSettings);
			// The first selection raises SelectedSettings then SelectedModeIndex; the second
			// raises ImageCaptureSettings first, then the same two. Changing the order of these
			// notifications fails this check.
			Assert.Equal(new[] { nameof(CaptureViewModel.SelectedSettings), nameof(CaptureViewModel.SelectedModeIndex), nameof(CaptureViewModel.ImageCaptureSettings),
				nameof(CaptureViewModel.SelectedSettings), nameof(CaptureViewModel.SelectedModeIndex) }, changed);
		}

		[Fact]
		public void AllInOneSlotInImageMode_IsSelectedAgainAtTheNextStart()
		{
			var container = Start();
			var provider = container.Resolve<ICaptureSettingsProvider>();
			var fromHud = provider.AllInOneCaptureSettings.Clone();
			fromHud.CaptureMode = CaptureMode.CaptureModeImage;
			provider.SelectCaptureSettings(fromHud);
			container.Resolve<IPresetSerializer>().SavePresets(provider);

			// A second Start() reads the saved presets and must again choose the all-in-one slot,
			// not the image slot its mode would suggest.
			var reloaded = Start().Resolve<ICaptureSettingsProvider>();
			Assert.Same(reloaded.AllInOneCaptureSettings, reloaded.SelectedSettings);
		}

		[Fact]
		public void WebcamAspectRatio_WrittenByTheMigration_IsKeptInThePresetsFile()
		{
			// The legacy file has to exist before Start(), because the provider resolved
			// afterwards is what reads and migrates it.
			Directory.CreateDirectory(_settingsDirectory);
			File.WriteAllText(Path.Combine(_settingsDirectory, "Presets4.xml"),
				"<SavedPresets><Version>4</Version><AllInOne><CaptureMode>CaptureModeAllInOne</CaptureMode><WebcamAspectRatio>FourByThree</WebcamAspectRatio></AllInOne></SavedPresets>");

			var container = Start();
			var provider = container.Resolve<ICaptureSettingsProvider>();
			// The file held FourByThree, yet the migration leaves SixteenByNine in the all-in-one
			// settings.
			Assert.Equal("SixteenByNine", provider.AllInOneCaptureSettings.WebcamAspectRatio);
			provider.AllInOneCaptureSettings.WebcamAspectRatio = "FourByThree";
			container.Resolve<IPresetSerializer>().SavePresets(provider);

			// The third container reads the file the save wrote, so the migration must not
			// overwrite the user's FourByThree again.
			Assert.Equal("FourByThree", Start().Resolve<ICaptureSettingsProvider>().AllInOneCaptureSettings.WebcamAspectRatio);
		}
	}
}
