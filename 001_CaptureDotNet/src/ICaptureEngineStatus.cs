/*
 * Lets callers check the engine's busy state and be notified when it changes.
 */
using System;
using CodeGeneration;

namespace CaptureDotNet
{
    [GenerateInterop(GenerateWrappers.Cpp)]
    public interface ICaptureEngineStatus
    {
        bool IsBusy();

        event EventHandler IsBusyChanged;
    }
}
