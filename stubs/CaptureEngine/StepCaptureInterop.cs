// Stand-in for the capture engine's IStepCaptureInterop: follows the session's state; while it runs and isn't paused, each left click outside the HUD window is a step taken, and StepCaptured is raised for it (no image is captured).
using System;
using System.Threading;
using CaptureDotNet.RecorderUI.StepCaptureHUD;
using ObsaDex.Win32;

namespace CaptureEngine
{
	public class StepCaptureInterop : IStepCaptureInterop
	{
		private const int LeftButton = 0x01;
		private const int ClickWatchMilliseconds = 20;

		private IntPtr _ignoredWindow;
		private Timer _clickWatch;
		private bool _buttonDown;

		private bool Paused { get; set; }

		public event EventHandler<StepCapturedEventArgs> StepCaptured;

		public bool CaptureStarted(nint hwndIgnore)
		{
			_ignoredWindow = hwndIgnore;
			Paused = false;
			// A press held when the session starts is no step.
			_buttonDown = true;
			_clickWatch?.Dispose();
			_clickWatch = new Timer(_ => WatchClick(), null, 0, ClickWatchMilliseconds);
			return true;
		}

		public void PauseToggled(bool paused) => Paused = paused;

		public void CaptureCompleted() => EndSession();

		public bool CaptureRestarted() => _clickWatch != null;

		public void CaptureCancelled() => EndSession();

		private void EndSession()
		{
			_clickWatch?.Dispose();
			_clickWatch = null;
		}

		private void WatchClick()
		{
			var down = EngineStandIns.KeyDown(LeftButton);
			if (down && !_buttonDown && !Paused && !OverIgnoredWindow())
				StepCaptured?.Invoke(this, new StepCapturedEventArgs());
			_buttonDown = down;
		}

		private bool OverIgnoredWindow()
		{
			var cursor = new POINT();
			return User32.GetCursorPos(ref cursor) && User32.GetWindowRect(_ignoredWindow, out var window)
				&& cursor.x >= window.Left && cursor.x < window.Right && cursor.y >= window.Top && cursor.y < window.Bottom;
		}
	}
}
