/*
 * Tests the recorder HUD's timing and hotkey rules without a dispatcher or real time. FakeTicker
 * raises Tick only when a test calls Fire, and FakeClock's Now moves only when a test sets it, so
 * every span is exact. The duration test checks that only running spans add up and that
 * StartingPoint overrides what is shown. The profile test takes two DummyProfile instances through
 * assigning, a clash and deleting.
 */
using System;
using System.Windows.Input;
using CaptureDotNet.VideoRecorderUI.HUD;
using Xunit;

namespace CaptureDotNet.Tests
{
	/// <summary>
	/// The recorder HUD's duration, summed over start/stop spans, and the profile hotkey rules, run
	/// through their own classes with a fake ticker and clock.
	/// </summary>
	public class RecorderHudTests
	{
		/// <summary>
		/// Stands in for the dispatch timer; Start and Stop only flip IsEnabled.
		/// </summary>
		private sealed class FakeTicker : IDispatchTimer
		{
			public event EventHandler Tick;
			public TimeSpan Interval { get; set; }
			public bool IsEnabled { get; set; }
			public void Start() => IsEnabled = true;
			public void Stop() => IsEnabled = false;
			/// <summary>
			/// Raises Tick on demand, standing for one interval passing.
			/// </summary>
			public void Fire() => Tick?.Invoke(this, EventArgs.Empty);
		}

		private sealed class FakeClock : Utils.IDateTime
		{
			/// <summary>
			/// A fixed start time that tests move forward by adding spans.
			/// </summary>
			public DateTime Now { get; set; } = new DateTime(2024, 1, 1, 12, 0, 0);
			public DateTime MinValue => DateTime.MinValue;
		}

		[Fact]
		public void DurationTimer_SumsRunningSpans_PausedTimeLeftOut()
		{
			var ticker = new FakeTicker();
			var clock = new FakeClock();
			var timer = new VideoRecorderDurationTimer(ticker, clock);
			TimeSpan shown = TimeSpan.Zero;
			// Keeps the last duration the timer reported.
			timer.VideoDurationChanged += d => shown = d;

			timer.Start();
			clock.Now += TimeSpan.FromSeconds(5);
			ticker.Fire();
			Assert.Equal(TimeSpan.FromSeconds(5), shown);

			timer.Stop();
			// These 60 s pass while the timer is stopped and must not count.
			clock.Now += TimeSpan.FromSeconds(60);
			Assert.Equal(TimeSpan.FromSeconds(5), timer.CurrentTotal);

			timer.Start();
			clock.Now += TimeSpan.FromSeconds(3);
			ticker.Fire();
			// 5 s before the stop plus 3 s after it makes 8 s; the 60 s gap is left out.
			Assert.Equal(TimeSpan.FromSeconds(8), shown);

			// Setting StartingPoint raises VideoDurationChanged at once, without a tick.
			timer.StartingPoint = TimeSpan.Zero;
			Assert.Equal(TimeSpan.Zero, shown);
		}

		[Fact]
		public void DummyProfile_AssignsPendingKey_RefusesAKeyInUse_ReleasesOnDelete()
		{
			var first = new DummyProfile();
			// second already holds Ctrl+F10; first has no key.
			var second = new DummyProfile { HotKey = Key.F10, HotKeyModifiers = ModifierKeys.Control };

			first.PendingKey = Key.F9;
			first.PendingModifiers = ModifierKeys.Control | ModifierKeys.Shift;
			// Setting Assigning commits the pending key and modifiers, clears the pending key and
			// returns the profile to Dormant.
			first.HotKeyState = HotKeyStateEnum.Assigning;
			Assert.Equal(Key.F9, first.HotKey);
			Assert.True(first.HotKeyValid);
			Assert.Null(first.PendingKey);
			Assert.Equal(HotKeyStateEnum.Dormant, first.HotKeyState);

			// second asks for Ctrl+Shift+F9, which first now holds.
			second.PendingKey = Key.F9;
			second.PendingModifiers = ModifierKeys.Control | ModifierKeys.Shift;
			second.HotKeyState = HotKeyStateEnum.Assigning;
			// The clash leaves second's old key in place and sets the in-use error.
			Assert.False(second.HotKeyValid);
			Assert.Equal(CaptureDotNetRes.OneClick.HotkeyInUse, second.HotKeyError);
			Assert.False(string.IsNullOrEmpty(second.HotKeyError));
			Assert.Equal(Key.F10, second.HotKey);

			// Deleting clears first's key and frees the combination, so second's next request
			// succeeds.
			first.HotKeyState = HotKeyStateEnum.Deleting;
			Assert.Equal(Key.None, first.HotKey);
			second.PendingKey = Key.F9;
			second.PendingModifiers = ModifierKeys.Control | ModifierKeys.Shift;
			second.HotKeyState = HotKeyStateEnum.Assigning;
			Assert.True(second.HotKeyValid);
			Assert.Equal(Key.F9, second.HotKey);
		}
	}
}
