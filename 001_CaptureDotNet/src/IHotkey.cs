using System.Windows.Input;
using CaptureDotNet.CaptureWindow;

namespace CaptureDotNet
{
    /// <summary>Registers preset hotkeys and the global capture hotkey.</summary>
    public interface IHotkey
    {
        Key GlobalHotKey { get; }

        ModifierKeys GlobalHotKeyModifiers { get; }

        bool CommitHotkey(CaptureSettings settings);

        bool SetGlobalHotkey(Key key, ModifierKeys modifierKeys);
    }
}
