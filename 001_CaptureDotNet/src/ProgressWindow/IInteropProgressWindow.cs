/*
 * Declares the calls the engine makes on the progress window: setting its cancel controller,
 * positioning it, showing and updating progress, and closing it.
 */
using System.Windows;
using CodeGeneration;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// The progress window as the engine drives it.
    /// </summary>
    [GenerateInteropInterface]
    public interface IInteropProgressWindow
    {
        /// <summary>
        /// The controller's Cancel is the engine's side of this window's cancel button.
        /// </summary>
        void SetCancelController(IProgressWindowCancelController controller);
        void SetPositioningRectPixels(Rect recordingArea);
        void ShowStitchingProgress();
        void ShowProgress(string progressText, bool isIndeterminate, bool canCancel);
        void UpdateProgress(int percentComplete);
        void CloseProgressWindow();
    }
}
