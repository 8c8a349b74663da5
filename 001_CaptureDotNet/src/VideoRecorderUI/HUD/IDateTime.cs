/*
 * Exposes the current time and the minimum DateTime through an interface, so a different clock can
 * be supplied.
 */
using System;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    public interface IDateTime
    {
        DateTime Now { get; }
        DateTime MinValue { get; }
    }
}
