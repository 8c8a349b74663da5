using System;

namespace CaptureDotNet
{
    /// <summary>
    /// How the one-click panel is shown: at startup (expanded once docked), with the startup
    /// animation, or animated to its new dock location.
    /// </summary>
    [Flags]
    public enum OneClickShowOptions
    {
        None = 0,
        NormalStart = 1,
        Startup = 2,
        StartupAnimation = 4,
        AnimateTo = 8
    }
}
