using System;
using System.Windows;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// The progress window as .NET callers drive it: the engine's calls plus positioned shows,
    /// messages with a picture, and the Canceled event.
    /// </summary>
    public interface IProgressWindow : IInteropProgressWindow
    {
        event EventHandler Canceled;
        void ShowStitchingProgress(Rect position);
        void ShowProgress(Rect position, string progressText, bool isIndeterminate, bool canCancel);
        void ShowProgress(string title, bool isIndeterminate, bool canCancel, IMessageProvider messageProvider);
    }
}
