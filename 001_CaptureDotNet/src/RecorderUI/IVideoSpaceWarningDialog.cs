/*
 * Warning dialog taking a message and caption: one form returns the user's bool answer, the other
 * returns nothing.
 */
using CaptureDotNet.Utils;
using CodeGeneration;

namespace CaptureDotNet.RecorderUI
{
    [GenerateInteropInterface]
    public interface IVideoSpaceWarningDialog
    {
        bool ShowAndPromptToContinue(string message, string caption);
        void ShowWithoutContinuePrompt(string message, string caption);
    }
}
