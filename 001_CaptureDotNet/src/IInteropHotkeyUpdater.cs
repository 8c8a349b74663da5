using System;

namespace CaptureDotNet
{
    /// <summary>The engine tells the library which global hotkey is registered now.</summary>
    public interface IInteropHotkeyUpdater
    {
        void UpdateGlobalHotkey(Int32 key, Int32 modifier);
    }
}
