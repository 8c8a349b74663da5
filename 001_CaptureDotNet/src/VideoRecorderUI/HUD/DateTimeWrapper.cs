using System;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    /// <summary>
    /// Clock behind IDateTime so time-based HUD code can run against a fake clock.
    /// </summary>
    public class DateTimeWrapper : IDateTime
    {
        /// <summary>
        /// Wrapper for DateTime.Now to allow mocking
        /// </summary>
        public DateTime Now
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Wrapper for DateTime.MinValue to allow mocking 
        /// </summary>	
        public DateTime MinValue
        {
            get { return DateTime.MinValue; }
        }
    }
}
