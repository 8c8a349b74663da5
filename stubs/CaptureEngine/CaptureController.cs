// Stand-in for the capture engine's ICaptureController: a capture goes by the settings' mode to the recording UI, the panoramic HUD, the step-capture notice and HUD, text recognition or, for a scrolling window, the engine's stitching progress; the other calls answer that the product is not registered, no other capture program runs and nothing has been saved.
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using CaptureDotNet;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.DataViewModel;
using CaptureDotNet.ProgressWindow;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.HUD.Panoramic;
using CaptureDotNet.RecorderUI.StepCaptureHUD;
using CaptureDotNet.Tutorial;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Registry;
using static ObsaDex.DependencyInjection.Dependency;

namespace CaptureEngine
{
	public class CaptureController : ICaptureController
	{
		/// <summary>The other capture program isn't running, so its window is nowhere.</summary>
		public Rect GetJingPosition() => Rect.Empty;

		public void ForegroundWindows() { }

		public void OneClickAnimationCompleted() { }

		public string GetSettingsRegistryPath() => RegistryConfig.SettingsKeyPath;

		public bool CanRepositionCaptureWindow() => true;

		public bool IsRegistered() => false;

		public void ImportLegacyProfile(string fileName) { }

		public string GetAppDataLocalDir() =>
			Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex", "Capture")).FullName;

		public void SelectFixedRegion() { }

		/// <summary>Nothing has been saved, so no file type was used last.</summary>
		public string GetLastUsedFileType() => string.Empty;

		public string GetFileTypeDisplayName(FileType fileType) => fileType.ToString();

		public void ShowAutoNamingDialog(string presetId, ShareAutoNameSettings autoNameSettings) { }

		public void SuppressHotkeys(bool suppress) { }

		/// <summary>
		/// Panoramic, step capture, grab text and scrolling window go by the selection mode; video and all-in-one
		/// open the recording UI. An image capture is the engine's own work and isn't rebuilt.
		/// </summary>
		public void Capture(CaptureSettings settings)
		{
			switch (settings.SelectionMode)
			{
				case SelectionMode.SelectionModePanoramic:
					((PanoramicHUDController)DependencyContainer.Resolve<IPanoramicHUDController>()).ShowHud(Area(settings));
					return;
				case SelectionMode.SelectionModeStepCapture:
					DependencyContainer.Resolve<ICapturingNotice>().ShowNotice(CapturingNoticeType.StepCapture);
					DependencyContainer.Resolve<IStepCaptureHud>().PerformCapture();
					return;
				case SelectionMode.SelectionModeOcr:
					DependencyContainer.Resolve<IOcr>().DoOcr(settings.PreviewInEditor, false, settings.CopyToClipboard, true);
					return;
				case SelectionMode.SelectionModeScrollingWindow:
					ShowStitchingProgress(Area(settings));
					return;
			}
			if (settings.CaptureMode != CaptureMode.CaptureModeImage)
			{
				((RecorderUIController)DependencyContainer.Resolve<IRecorderUIController>()).Open(settings, Area(settings));
			}
		}

		/// <summary>
		/// The engine scrolls the window and stitches the image itself: nothing is stitched here, and its
		/// stitching progress over the area closes once it has been shown.
		/// </summary>
		private static void ShowStitchingProgress(Rect area)
		{
			var progress = DependencyContainer.Resolve<IInteropProgressWindow>();
			progress.SetPositioningRectPixels(area);
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(progress.CloseProgressWindow));
			progress.ShowStitchingProgress();
		}

		/// <summary>
		/// The area to capture, in pixels: the preset's fixed region where it has one, else the
		/// primary screen.
		/// </summary>
		private static Rect Area(CaptureSettings settings)
		{
			if (settings.SelectionSettings is SelectionSettingsRegion region && region.RegionSelectionType == RegionSelectionType.Fixed)
			{
				return new Rect(region.Region.Left, region.Region.Top, region.Region.Width, region.Region.Height);
			}
			var screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			return new Rect(screen.X, screen.Y, screen.Width, screen.Height);
		}
	}
}
