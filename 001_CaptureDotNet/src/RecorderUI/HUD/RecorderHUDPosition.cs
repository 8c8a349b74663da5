using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using SnagitCommonDotNet.Utilities;
using Point = System.Windows.Point;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// The recorder hud position.
    /// </summary>
    public static class RecorderHUDPosition
    {
        #region Methods

        /// <summary>
        /// The calculate.
        /// </summary>
        /// <param name="hudSize">
        /// The hud size.
        /// </param>
        /// <param name="frame">
        /// The frame.
        /// </param>
        /// <param name="minimizeControls">
        /// The minimize controls.
        /// </param>
        /// <param name="moveToAnotherMonitor">
        /// The move to another monitor.
        /// </param>
        /// <returns>
        /// The calculate result.
        /// </returns>
        public static Point Calculate(Size hudSize, System.Windows.Rect frame, out bool minimizeControls, bool moveToAnotherMonitor = false)
        {
            // Passed to GetIdealPosition together with values already converted to pixels.
            const double DEFAULT_VERTICAL_OFFSET = 6;

            #region Convert into pixels
            // GetIdealPosition works in pixels, so the inputs are converted from points and the
            // result is converted back.
            Size hudSizeInPixels = ScaleUI.ConvertPointsToPixels( hudSize );

            var frameInPixels = frame;
            ScaleUI.ConvertPointsToPixels( ref frameInPixels );
            #endregion

            // minimizeControls is produced by GetIdealPosition and handed to the caller unchanged.
            Point rawPos = UtilityMethods.GetIdealPosition( frameInPixels, hudSizeInPixels, DEFAULT_VERTICAL_OFFSET, out minimizeControls, moveToAnotherMonitor );

            #region Convert into points
            ScaleUI.ConvertPixelsToPoints( ref rawPos );
            #endregion

            return rawPos;
        }
        #endregion
    }
}
