/*
 * Describes a capture profile: its name, tooltip, mode, output ids and id; its assigned hot-key
 * and modifiers; a pending candidate key with a state, a validity flag and an error text; and
 * loading and saving of its configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace CaptureDotNet
{
    public interface IProfile
    {
        string Name { get; set; }
        CaptureMode Mode { get; set; }
        IList<Guid> Outputs { get; set; }
        string ProfileId { get; set; }
        string Tooltip { get; set; }
        Key HotKey { get; set; }
        ModifierKeys HotKeyModifiers { get; set; }
        Key? PendingKey { get; set; }
        ModifierKeys PendingModifiers { get; set; }
        HotKeyStateEnum HotKeyState { get; set; }
        bool HotKeyValid { get; set; }
        string HotKeyError { get; set; }
        void LoadProfileConfig();
        bool SaveProfileConfig();
    }
}
