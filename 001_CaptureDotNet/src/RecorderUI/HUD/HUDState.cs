using System.Diagnostics.CodeAnalysis;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// The hud state.
    /// </summary>
    public enum HUDState
    {
        /// <summary>
        /// Selection
        /// </summary>
        Selection,

        /// <summary>
        /// Recording
        /// </summary>
        Recording,

        /// <summary>
        /// Countdown
        /// </summary>
        Countdown,

        /// <summary>
        /// Ready to record
        /// </summary>
        ReadyToRecord
    }
}
