using CodeGeneration;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// The engine's side of the progress window's cancel button; called on its own thread.
    /// </summary>
    [GenerateInteropController]
    public interface IProgressWindowCancelController
    {
        void Cancel();
    }
}
