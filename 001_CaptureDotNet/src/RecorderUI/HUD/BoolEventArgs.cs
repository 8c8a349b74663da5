using System;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// Provides event args containing a boolean value.
    /// Useful for boolean events that fire passing a boolean value.
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the passed boolean value.
        /// </summary>
        public bool BoolValue { get; private set; }

        /// <summary>
        /// Initializes a new instance of the BoolEventArgs class with the given value.
        /// </summary>
        /// <param name="boolValue">Bool Value.</param>
        public BoolEventArgs(bool boolValue)
        {
            // Set only here, so the value is fixed for the life of the args.
            BoolValue = boolValue;
        }
    }
}
