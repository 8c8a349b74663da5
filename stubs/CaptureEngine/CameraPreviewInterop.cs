// Stand-in for the capture engine's ICameraPreviewInterop: no camera is driven; once started on a preview window it raises a frame event 30 times a second until stopped, so that the preview shows.
using System;
using System.Threading;
using CaptureDotNet.RecorderUI.PreviewWindow;

namespace CaptureEngine
{
	public class CameraPreviewInterop : ICameraPreviewInterop
	{
		private const int FrameMilliseconds = 1000 / 30;

		private IntPtr _previewHandle;
		private Timer _frames;

		public event EventHandler<CameraPreviewInteropErrorEventArgs> Error;

		public event EventHandler SampleReceivedEvent;

		public bool StartWebcam(nint camHandle)
		{
			Stop();
			_previewHandle = camHandle;
			if (camHandle == IntPtr.Zero)
				return false;
			_frames = new Timer(_ => SampleReceivedEvent?.Invoke(this, EventArgs.Empty), null, FrameMilliseconds, FrameMilliseconds);
			return true;
		}

		public void Stop()
		{
			_frames?.Dispose();
			_frames = null;
			_previewHandle = IntPtr.Zero;
		}

		public void SetCornerRadius(double radius) { }

		public bool CornerRadiusSupported() => _previewHandle != IntPtr.Zero;

		public void SetLetterboxed(bool letterbox) { }
	}
}
