using System;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.StepCaptureHUD
{
    /// <summary>
    /// Raised by the engine once for each step it captures.
    /// </summary>
    [GenerateInteropDataObject]
    public class StepCapturedEventArgs : EventArgs
    {
    }
}
