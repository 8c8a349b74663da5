/*
 * Checks pieces of the capture window and the one-click panel that run without a real window.
 * These include the camera switch clearing StartWebcam, and the tab index choosing a mode's
 * settings. They also cover the device manager merging the engine's webcam lists and numbering
 * microphones. DockManager's geometry is checked too: relative positions, nearest-edge docking and
 * keeping the panel on a fixed work area. The last piece is the one-click view model's
 * visual-state names. Capture view models are built by hand from the container's services, while
 * the DockManager checks need no container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CaptureDotNet.AudioDevices;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.OneClick;
using CaptureDotNet.Presets;
using CaptureEngine;
using ObsaDex.DependencyInjection;
using ObsaDex.WinForms;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Utilities;
using Xunit;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Rectangle = System.Drawing.Rectangle;

// The tests share the program's one static container (Dependency.DependencyContainer), which each
// test rebuilds: test classes must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The parts of the capture window and one-click panel jobs that run without WPF: the capture
	/// view model over the container's services, the engine's device lists, the panel's docking
	/// rules and visual states.
	/// </summary>
	public class CaptureWindowTests : ProgramContainer
	{
		/// <summary>
		/// Ignores every launch request; it only satisfies OneClickViewModel's constructor.
		/// </summary>
		private sealed class FakeRedirect : IRedirect
		{
			public void LaunchRedirect(string redirect) { }
		}

		/// <summary>
		/// The window is passed in directly rather than resolved, so each test chooses it.
		/// </summary>
		private static CaptureViewModel NewCaptureViewModel(DependencyContainer container, FakeWindow window) =>
			new CaptureViewModel(container.Resolve<ICaptureController>(), container.Resolve<ICaptureSettingsProvider>(), window, container.Resolve<IPresetSerializer>());

		[Fact]
		public void CaptureViewModel_CameraOffClearsStartWebcam()
		{
			var viewModel = NewCaptureViewModel(Start(), new FakeWindow());
			viewModel.SelectedSettings.StartWebcam = true;
			viewModel.EnableCamera = true;
			Assert.True(viewModel.SelectedSettings.StartWebcam);
			// Turning the camera on left StartWebcam as it was; turning it off clears it.
			viewModel.EnableCamera = false;
			Assert.False(viewModel.SelectedSettings.StartWebcam);
		}

		[Fact]
		public void CaptureWindowTab_SelectsItsModesSettings()
		{
			var container = Start();
			var viewModel = NewCaptureViewModel(container, new FakeWindow());
			// The tab index is the CaptureMode value cast to int, so the video value selects the
			// provider's VideoCaptureSettings.
			viewModel.SelectedModeIndex = (int)CaptureMode.CaptureModeVideo;
			Assert.Same(container.Resolve<ICaptureSettingsProvider>().VideoCaptureSettings, viewModel.SelectedSettings);
		}

		/// <summary>
		/// Each device's display name is its path in upper case, and its availability is as given.
		/// </summary>
		private static HwDeviceInfoList Devices(params (string path, AvailabilityStatus availability)[] devices) => new HwDeviceInfoList
		{
			Devices = devices.Select(d => new HardwareDeviceInfo { DevicePath = d.path, DisplayName = d.path.ToUpperInvariant(), Availability = d.availability }).ToList()
		};

		[Fact]
		public void EngineDeviceLists_ReachTheDeviceConsumers_StillPresentDevicesKeepTheirInstance()
		{
			var container = Start();
			var interop = container.Resolve<IHardwareDevicesInterop>();
			var devices = container.Resolve<IHardwareDevices>();
			// The interop and consumer interfaces resolve to one object, so lists pushed through
			// the interop side reach the consumers.
			Assert.Same(devices, interop);
			int updates = 0;
			devices.WebcamsUpdated += (s, e) => updates++;

			interop.UpdateWebcams(Devices(("cam1", AvailabilityStatus.Available), ("cam2", AvailabilityStatus.Available)));
			var cam2 = devices.Webcams[1];
			// "CAM2" matches the existing "cam2" ignoring case, so that instance is kept with its
			// path "cam2" and takes the new availability. "cam1" is dropped and "cam3" added; each
			// list raises WebcamsUpdated once, two in all.
			interop.UpdateWebcams(Devices(("CAM2", AvailabilityStatus.Unavailable), ("cam3", AvailabilityStatus.Available)));

			Assert.Equal(2, updates);
			Assert.Equal(new[] { "cam2", "cam3" }, devices.Webcams.Select(d => d.DevicePath));
			Assert.Same(cam2, devices.Webcams[0]);
			Assert.Equal(AvailabilityStatus.Unavailable, cam2.Availability);

			// A null list leaves no webcam available.
			interop.UpdateWebcams(null);
			Assert.False(devices.WebcamsAvailable);

			// The recording UI's microphones are the available ones, each by its place in the engine's list.
			interop.UpdateMicrophones(Devices(("mic0", AvailabilityStatus.Available), ("mic1", AvailabilityStatus.Unavailable), ("mic2", AvailabilityStatus.Available)));
			var audio = (IAudioDevices)devices;
			Assert.Equal(new[] { 0, 2 }, audio.GetAvailableAudioDevices().Select(d => d.AudioId));
			// GetAudioDeviceId(2) and back through GetAudioId returns 2, so the ids round-trip
			// rather than being renumbered 0 and 1.
			Assert.Equal(2, audio.GetAudioId(audio.GetAudioDeviceId(2)));
		}

		/// <summary>
		/// Left 100, top 0, 1000 by 800, so x runs from 100 to 1099 and y from 0 to 799.
		/// </summary>
		private static readonly Rectangle Area = new Rectangle(100, 0, 1000, 800);

		[Fact]
		public void DockPosition_IsKeptAsAFractionOfTheScreen()
		{
			// (350 - 100) / 1000 = 0.25 and 200 / 800 = 0.25. On a 2000 by 800 screen at the
			// origin these become 500 and 200.
			var relative = DockManager.AbsoluteToRelative(new Point(350, 200), Area);
			Assert.Equal(new Point(0.25, 0.25), relative);
			Assert.Equal(new Point(500, 200), DockManager.RelativeToAbsolute(relative, new Rectangle(0, 0, 2000, 800)));
		}

		[Fact]
		public void Drop_DocksToTheNearestEdgeOnTheScreen_NeverToTheBottom()
		{
			// At (600, 30) the top edge is 30 away, nearer than left (500), right (499) or bottom
			// (769), so y snaps to 0 and x is kept.
			var top = DockManager.DockToNearestEdge(new Point(600, 30), Area);
			Assert.Equal(DockSite.Top, top.Edge);
			Assert.Equal(new Point(600, 0), top.AbsolutePosition);

			// The point is 20 from the left edge at x 100, so x snaps to 100.
			var left = DockManager.DockToNearestEdge(new Point(120, 400), Area);
			Assert.Equal(DockSite.Left, left.Edge);
			Assert.Equal(new Point(100, 400), left.AbsolutePosition);

			// Off the area to the right: brought onto its last pixel column.
			var right = DockManager.DockToNearestEdge(new Point(5000, 400), Area);
			Assert.Equal(DockSite.Right, right.Edge);
			Assert.Equal(new Point(1099, 400), right.AbsolutePosition);

			// At y 799 the point lies on the bottom row, yet the result is some other edge; which
			// one is not checked.
			Assert.NotEqual(DockSite.Bottom, DockManager.DockToNearestEdge(new Point(600, 799), Area).Edge);
		}

		[Fact]
		public void Panel_IsKeptOnTheScreen_OneLargerThanTheScreenStaysAtItsTopLeft()
		{
			var client = new Rect(0, 0, 194, 157);
			// A 194 by 157 panel can start at most at x 1100 - 194 = 906 and y 800 - 157 = 643; a
			// point above and left of the area goes to its corner (100, 0).
			Assert.Equal(new Point(906, 643), DockManager.KeepOnArea(new Point(1050, 790), client, Area));
			Assert.Equal(new Point(100, 0), DockManager.KeepOnArea(new Point(-50, -20), client, Area));
			// A 2000 by 2000 panel cannot fit, so it is placed at the area's top-left instead of
			// at a negative clamp.
			Assert.Equal(new Point(100, 0), DockManager.KeepOnArea(new Point(500, 500), new Rect(0, 0, 2000, 2000), Area));
		}

		[Fact]
		public void OneClickPanel_VisualStateNamesTheEdgeAndHowFarItIsOpen()
		{
			var viewModel = new OneClickViewModel(new CaptureController(), null, new FakeRedirect());
			var states = new List<string>();
			// Only VisualState changes are recorded, in the order they are raised.
			viewModel.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(OneClickViewModel.VisualState)) states.Add(viewModel.VisualState); };

			viewModel.PreviewDockAt = DockSite.Left;
			viewModel.State = OneClickState.ExpandedPlusOptions;
			viewModel.State = OneClickState.ExpandedMoving;
			viewModel.State = OneClickState.Collapsed;

			// The three State changes give the last three names, so the first, LeftCollapsed,
			// comes from setting PreviewDockAt. ExpandedPlusOptions is named just Expanded and
			// ExpandedMoving just Moving.
			Assert.Equal(new[] { "LeftCollapsed", "LeftExpanded", "LeftMoving", "LeftCollapsed" }, states);
			Assert.True(viewModel.StateIsCollapsed);
		}
	}
}
