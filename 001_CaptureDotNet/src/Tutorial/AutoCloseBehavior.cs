using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Behaviors;

// ReSharper disable InconsistentNaming

namespace CaptureDotNet.Tutorial
{
	/// <summary>
	/// Behavior to close the window after a certain amount of time or if an event is called.
	/// </summary>
	public class AutoCloseBehavior : Behavior<Window>
	{
		/// <summary>
		/// Defaults to 3 seconds when OpenTime is not set.
		/// </summary>
		public static readonly DependencyProperty OpenTimeProperty = DependencyProperty.Register(
			nameof(OpenTime),
			typeof(Duration),
			typeof(FadeInOnLoadBehavior),
			new PropertyMetadata(new Duration(TimeSpan.FromSeconds(3))));

		private readonly DispatcherTimer _closeTimer = new DispatcherTimer();

		public Duration OpenTime
		{
			get => (Duration)GetValue(OpenTimeProperty);
			set => base.SetValue(OpenTimeProperty, value);
		}

		public bool Cancelled { get; private set; }

		protected override void OnAttached()
		{
			// Interval is read once here, so changing OpenTime after the behavior is attached has
			// no effect.
			if (_closeTimer is null) return;
			_closeTimer.Interval = OpenTime.TimeSpan;
			_closeTimer.Tick += CloseTimer_Tick;
			_closeTimer.Start();
			// A window closed before the interval elapses must not be closed again by the tick.
			AssociatedObject.Closed += (sender, e) => StopTimer();
		}

		/// <summary>
		/// Closing through Cancel sets Cancelled to true and DialogResult to false.
		/// </summary>
		public void Cancel()
		{
			StopTimer();
			CloseWindow(false);
		}

		/// <summary>
		/// Called when the timer fires; it sets Cancelled to false and DialogResult to true.
		/// </summary>
		public void Stop()
		{
			StopTimer();
			CloseWindow(true);
		}

		private void CloseTimer_Tick(object sender, EventArgs e) => Stop();

		private void StopTimer()
		{
			if (_closeTimer is null) return;
			_closeTimer.Stop();
			// Unhooking Tick stops a later tick from closing the window again.
			_closeTimer.Tick -= CloseTimer_Tick;
		}

		private void CloseWindow(bool result)
		{
			if (AssociatedObject is null) return;

			Cancelled = !result;
			// Setting DialogResult closes the window and throws unless the window was shown with
			// ShowDialog.
			AssociatedObject.DialogResult = result;
			AssociatedObject.Close();
		}
	}
}
