using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>
    /// The engine's side of hotkeys: registers a virtual key with modifier bits under an id (an
    /// empty id is the global capture hotkey; key 0 drops the registration). False when the
    /// hotkey could not be registered.
    /// </summary>
    [GenerateInteropController]
    public interface IHotkeyController
    {
        bool SaveHotkey(int virtualKey, int modifiers, string id);
    }
}
