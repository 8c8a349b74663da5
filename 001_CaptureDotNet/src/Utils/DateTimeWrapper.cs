/*
 * Implements IDateTime by passing straight through to the system's local clock and
 * DateTime.MinValue.
 */
using System;

namespace CaptureDotNet.Utils
{
    public class DateTimeWrapper : IDateTime
    {
        public DateTime Now => DateTime.Now;
        public DateTime MinValue => DateTime.MinValue;
    }
}
