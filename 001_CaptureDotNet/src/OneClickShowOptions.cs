using System;

namespace CaptureDotNet
{
    /// <summary>
    /// How the one-click panel is shown: at startup (expanded once docked), animated to its dock
    /// location, or both (the startup animation).
    /// </summary>
    [Flags]
    public enum OneClickShowOptions
    {
        None = 0,
        NormalStart = 1,
        Startup = 2,
        AnimateTo = 4,
        StartupAnimation = Startup | AnimateTo
    }
}
