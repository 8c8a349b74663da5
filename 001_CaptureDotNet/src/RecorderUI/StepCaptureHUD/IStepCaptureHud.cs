/*
 * Step-capture HUD commands: take a capture or toggle pause, both parameterless.
 */
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    [GenerateInteropAttribute(GenerateWrappers.CSharp)]
    public interface IStepCaptureHud
    {
        void PerformCapture();
        void TogglePause();
    }
}
