using System;
using CodeGeneration;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    /// The engine's side of the progress window.
    /// </summary>
    [GenerateInteropController]
    public interface IProgressWindowController
    {
        /// <summary>
        /// Returns an HBITMAP of the emoji at the given size, or IntPtr.Zero; the caller deletes it.
        /// </summary>
        IntPtr GetEmoji(int size, string emoji);
    }
}
