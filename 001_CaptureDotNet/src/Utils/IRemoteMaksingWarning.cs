using CodeGeneration;

namespace CaptureDotNet.Utils
{
    /// <summary>
    /// Generated C# wrappers use this name as spelled, so it must stay as is.
    /// </summary>
    [GenerateInteropAttribute(GenerateWrappers.CSharp)]
    public interface IRemoteMaksingWarning
    {
        /// <summary>
        /// Check if masking is enabled and user is remote from a Windows session with Windows Display Driver Model (WDDM) Indirect Display Device
        /// If masking is enabled and user is remote, then show a warning for user to disable masking to prevent video recording error
        /// </summary>
        void ShowWarningIfMaskingRemote();
    }
}
