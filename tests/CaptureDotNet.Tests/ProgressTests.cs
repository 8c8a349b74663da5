/*
 * Tests the stitching message provider and the step-capture HUD without opening any window. The
 * rotation test changes the process-wide UI culture and a stored registry value, and its finally
 * block restores both so other tests and later runs see them unchanged. The parsing test feeds
 * JSON straight to ParseMessages. The HUD test resolves the HUD from the container after swapping
 * in a recording engine and a window factory that creates nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CaptureDotNet.ProgressWindow;
using CaptureDotNet.RecorderUI;
using CaptureDotNet.RecorderUI.HUD;
using CaptureDotNet.RecorderUI.ScreenDraw;
using CaptureDotNet.RecorderUI.StepCaptureHUD;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.Registry;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// What runs without WPF of the progress window and the step-capture HUD: the stitching
	/// messages shipped beside the assembly, their parsing rules, and the HUD's pause.
	/// </summary>
	public class ProgressTests
	{
		[Fact]
		public void StitchingMessages_RotateOverTheShippedFile_OneStepPerCall()
		{
			var culture = CultureInfo.CurrentUICulture;
			// Saved so the finally block can put it back, because the registry value outlives the
			// test.
			var saved = RegistryConfig.GetValue(RegItems.SnagitRecorderPanoMessageIndex);
			try
			{
				// Pins the language so the provider picks the English message list.
				CultureInfo.CurrentUICulture = new CultureInfo("en-US");
				// Starts the rotation at index zero so the order is predictable.
				RegistryConfig.SetValue(RegItems.SnagitRecorderPanoMessageIndex, 0);
				var provider = new StitchingMessageProvider();

				// Four calls, one more than the number of messages, so the wrap shows.
				var shown = Enumerable.Range(0, 4).Select(_ =>
				{
					provider.GetMessageAndEmoji(out var message, out var emoji);
					Assert.False(string.IsNullOrEmpty(emoji));
					return message;
				}).ToList();

				Assert.All(shown, m => Assert.False(string.IsNullOrEmpty(m)));
				Assert.Equal(3, shown.Take(3).Distinct().Count());
				Assert.Equal(shown[0], shown[3]); // three shipped messages: the fourth call wraps
				// The stored index reads 4 after four calls even though the messages wrapped, so
				// it is not reset to zero on the wrap.
				Assert.Equal(4, RegistryConfig.GetValue(RegItems.SnagitRecorderPanoMessageIndex));
			}
			finally
			{
				CultureInfo.CurrentUICulture = culture;
				RegistryConfig.SetValue(RegItems.SnagitRecorderPanoMessageIndex, saved);
			}
		}

		[Fact]
		public void ParseMessages_UnknownLanguageOrBadContent_GiveNull_NullEntriesDropped()
		{
			// The en list holds one valid entry and a null; de maps to a string instead of a list.
			const string content = "{ \"en\": [ { \"Image\": \"a\", \"Text\": \"one\" }, null ], \"de\": \"not a list\" }";

			Assert.Equal(new[] { "one" }, StitchingMessageProvider.ParseMessages(content, "en").Select(m => m.Text));
			Assert.Null(StitchingMessageProvider.ParseMessages(content, "fr"));
			// A value that is not a list gives null, the same as a language that is missing.
			Assert.Null(StitchingMessageProvider.ParseMessages(content, "de"));
			// Malformed JSON also gives null instead of throwing.
			Assert.Null(StitchingMessageProvider.ParseMessages("{ not json", "en"));
		}

		[Fact]
		public void StepCaptureHud_FromTheContainer_TogglePauseTellsTheEngine()
		{
			// Initialize builds the program's registrations; the two RegisterInstance calls after
			// it replace the engine and the window factory before the HUD is resolved.
			Utils.DependencyInjection.Initialize();
			var container = Dependency.DependencyContainer;
			var engine = new HeardStepCapture();
			container.RegisterInstance<IStepCaptureInterop>(engine);
			container.RegisterInstance<IUIFactory>(new NoWindows()); // the HUD window is WPF
			var hud = container.Resolve<IStepCaptureHud>();

			// Starting from not paused, each toggle reports the new state: first true, then false.
			hud.TogglePause();
			hud.TogglePause();
			Assert.Equal(new[] { true, false }, engine.PausesToggled);
		}

		private class HeardStepCapture : IStepCaptureInterop
		{
			public List<bool> PausesToggled { get; } = new List<bool>();
			public event EventHandler<StepCapturedEventArgs> StepCaptured { add { } remove { } }
			public bool CaptureStarted(nint hwndIgnore) => true;
			public void PauseToggled(bool paused) => PausesToggled.Add(paused);
			public void CaptureCompleted() { }
			public bool CaptureRestarted() => true;
			public void CaptureCancelled() { }
		}

		/// <summary>
		/// Every create method returns null or does nothing, so the HUD runs with no window.
		/// </summary>
		private class NoWindows : IUIFactory
		{
			public IRecordingWindow CreateRecordingWindow() => null;
			public IPauseNotification CreatePauseNotification() => null;
			public void CreateHudWindow(bool enableMasking = false) { }
			public IHudWindow GetHudWindow() => null;
			public void CleanupHudWindow() { }
			public IScreenDrawWindow CreateScreenDrawWindow() => null;
			public IStepCaptureHudWindow CreateStepCaptureHudWindow() => null;
		}
	}
}
