/*
 * Implements IDateTime by returning System.DateTime.Now and System.DateTime.MinValue unchanged on
 * every read.
 */
using System;

namespace CaptureDotNet.RecorderUI.HUD
{
    public class DateTimeWrapper : IDateTime
    {
        public System.DateTime Now
        {
            get { return System.DateTime.Now; }
        }

        public System.DateTime MinValue
        {
            get { return System.DateTime.MinValue; }
        }
    }
}
