/*
 * Preview surface driven through a native handle: StartWebcam takes the camera handle as nint and
 * returns a bool, while Error and SampleReceivedEvent report back.
 */
using System;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.PreviewWindow
{
    [GenerateInterop(GenerateWrappers.Cpp, StringType.HydeBSTR)]
    public interface ICameraPreviewInterop
    {
        bool StartWebcam(nint camHandle);
        void Stop();

        void SetCornerRadius(double radius);

        bool CornerRadiusSupported();

        void SetLetterboxed(bool letterbox);

        event EventHandler<CameraPreviewInteropErrorEventArgs> Error;
        event EventHandler SampleReceivedEvent;
    }
}
