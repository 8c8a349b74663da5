/*
 * Defines a read-only clock: the current time and a minimum date value.
 */
using System;

namespace CaptureDotNet.Utils
{
    public interface IDateTime
    {
        DateTime Now { get; }

        DateTime MinValue { get; }
    }
}
