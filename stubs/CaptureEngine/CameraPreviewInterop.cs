// Stand-in for the capture engine's ICameraPreviewInterop: no camera is driven; it keeps the preview window and the shape it is given.
using System;
using CaptureDotNet.RecorderUI.PreviewWindow;

namespace CaptureEngine
{
	public class CameraPreviewInterop : ICameraPreviewInterop
	{
		public IntPtr PreviewHandle { get; private set; }

		public double CornerRadius { get; private set; }

		public bool Letterboxed { get; private set; }

		public event EventHandler<CameraPreviewInteropErrorEventArgs> Error;

		public event EventHandler SampleReceivedEvent;

		public bool StartWebcam(nint camHandle)
		{
			PreviewHandle = camHandle;
			return camHandle != IntPtr.Zero;
		}

		public void Stop() => PreviewHandle = IntPtr.Zero;

		public void SetCornerRadius(double radius) => CornerRadius = radius;

		public bool CornerRadiusSupported() => PreviewHandle != IntPtr.Zero;

		public void SetLetterboxed(bool letterbox) => Letterboxed = letterbox;
	}
}
