/*
 * Exposes the current time and DateTime's minimum value through a replaceable interface.
 */
using System;

namespace CaptureDotNet.RecorderUI.HUD
{
    public interface IDateTime
    {
        DateTime Now { get; }
        DateTime MinValue { get; }
    }
}
