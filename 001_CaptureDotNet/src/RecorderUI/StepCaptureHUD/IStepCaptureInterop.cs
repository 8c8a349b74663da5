/*
 * Step-capture lifecycle calls, marked for Cpp wrappers: start, pause toggle, completion, restart
 * and cancel, with each captured step reported through StepCaptured.
 */
using CodeGeneration;
using System;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    [GenerateInteropAttribute(GenerateWrappers.Cpp)]
    public interface IStepCaptureInterop
    {
        bool CaptureStarted(nint hwndIgnore);
        void PauseToggled(bool paused);
        void CaptureCompleted();
        bool CaptureRestarted();
        void CaptureCancelled();

        event EventHandler<StepCapturedEventArgs> StepCaptured;
    }
}
