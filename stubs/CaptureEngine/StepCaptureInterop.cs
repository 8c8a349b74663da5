// Stand-in for the capture engine's IStepCaptureInterop: follows the session's state; no steps are captured, so StepCaptured is never raised.
using System;
using CaptureDotNet.RecorderUI.StepCaptureHUD;

namespace CaptureEngine
{
	public class StepCaptureInterop : IStepCaptureInterop
	{
		public bool Capturing { get; private set; }

		public bool Paused { get; private set; }

		public IntPtr IgnoredWindow { get; private set; }

		public event EventHandler<StepCapturedEventArgs> StepCaptured;

		public bool CaptureStarted(nint hwndIgnore)
		{
			IgnoredWindow = hwndIgnore;
			Paused = false;
			return Capturing = true;
		}

		public void PauseToggled(bool paused) => Paused = paused;

		public void CaptureCompleted() => Capturing = false;

		public bool CaptureRestarted() => Capturing;

		public void CaptureCancelled() => Capturing = false;
	}
}
