using System;
using System.Windows;
using System.Windows.Interop;
using System.Text;
using SnagitCommonDotNet.Utilities;
using Size = System.Windows.Size;

namespace CaptureDotNet.VideoRecorderUI
{
    public static class UtilityMethods
    {
        /// <summary>
        /// See <see cref="BringWindowToFront(System.Windows.Window)"/>
        /// </summary>
        /// <param name="hWnd">handle the Window to bring to the front of the display stack</param>
        /// <returns>'true' if successful; 'false' if not successful</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        
        /// <summary>
        /// Writes the type, message, source and stack trace of an exception to the debug output.
        /// </summary>
        public static void DisplayExceptionToDebugOutput(Exception ex)
        {
            Type exType = ex.GetType();
            string exceptionText = string.Format("EXCEPTION CAUGHT: {0}\nError: {1}\nModule: {2}\nSource: {3}", exType.FullName, ex.Message, ex.Source, ex.StackTrace);
            System.Diagnostics.Debug.WriteLine(exceptionText);
        }

        public static MessageBoxResult DisplayRecorderErrorMessage(string strMessage)
        {
            string strTitle = SnagitDotNetRes.SnagitResources.Manager.GetString("IDS_RECORDER_UI_ERROR_MESSAGE_TITLE");
            return MessageBox.Show(strMessage, strTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        /// <summary>
        /// This will attempt to position the upper left corner of 'sizeOfControl' below and as close to the left as possible
        /// of the lower right corner of 'selectRect'. If it cannot be positioned there within the current screen, then the
        /// position will be determined by checking the screen bounds in right, top and left bottom in that order. If it cannot be
        /// positioned there either, then it assigns the upper left corner of 'sizeOfControl' to the lower right corner of
        /// 'selectRect' less the 'sizeOfControl'. Presumably, this will place it mostly on top of 'selectRect'.
        /// </summary>
        public static System.Windows.Point GetIdealPosition(Rect selectRect, Size sizeOfControl, double padding)
        {
            // NaN marks "not placed yet"; any branch that leaves X or Y as NaN falls through to
            // the last-resort placement below.
            var ideal = new System.Windows.Point(double.NaN, double.NaN);
            // Stays NaN if the selection touches no working area, and then every comparison below
            // is false, so the result is all NaN.
            var selectRectIntersection = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
            var bestScreen = new Rect(double.NaN, double.NaN, double.NaN, double.NaN);
            // Starting at zero means a screen is chosen only if it shares a non-zero area with the
            // selection.
            double largestArea = 0;
            foreach (var screen in System.Windows.Forms.Screen.AllScreens)
            {
                var rc = screen.WorkingArea;
                var rectCurScreen = new Rect(rc.Left, screen.WorkingArea.Top, screen.WorkingArea.Width, screen.WorkingArea.Height);
                var intersect = rectCurScreen;
                // Only the part of the selection on the chosen screen is used, so a selection
                // spanning monitors places the control by its largest visible piece.
                intersect.Intersect(selectRect);
                // Strict greater-than keeps the first screen found when two overlap equally.
                if (!intersect.IsEmpty && intersect.Width * intersect.Height > largestArea)
                {
                    largestArea = intersect.Width * intersect.Height;
                    bestScreen = rectCurScreen;
                    selectRectIntersection = intersect;
                }
            }

            // Below.
            if (selectRectIntersection.Bottom + sizeOfControl.Height + padding < bestScreen.Bottom)
            {
                ideal.Y = selectRectIntersection.Bottom + padding;
                // Right-aligns the control with the selection, clipped to the screen, then clamps
                // to the left edge; for example, selection right 300, width 400 and screen left 0
                // gives X -100, clamped to 0.
                ideal.X = Math.Min(selectRectIntersection.Right, bestScreen.Right) - sizeOfControl.Width;
                if (ideal.X < bestScreen.Left)
                    ideal.X = bestScreen.Left;
            }
            // Right, try to align the horizontal of the control to slightly below the vertical of the selection but not
            // overlapping below the bottom of the screen.
            else if (selectRectIntersection.Right + sizeOfControl.Width + padding < bestScreen.Right)
            {
                ideal.X = selectRectIntersection.Right + padding;
                // Bottom-aligns the control with the selection, clipped to the screen bottom.
                ideal.Y = Math.Min(selectRectIntersection.Bottom, bestScreen.Bottom) - sizeOfControl.Height;
            }
            // Above.
            else if (selectRectIntersection.Top - sizeOfControl.Height - padding > bestScreen.Top)
            {
                ideal.Y = selectRectIntersection.Top - sizeOfControl.Height - padding;
                ideal.X = Math.Min(selectRectIntersection.Right, bestScreen.Right) - sizeOfControl.Width;
                if (ideal.X < bestScreen.Left)
                    ideal.X = bestScreen.Left;
            }
            // Left
            else if (selectRectIntersection.Left - sizeOfControl.Width - padding > bestScreen.Left)
            {
                ideal.X = selectRectIntersection.Left - sizeOfControl.Width - padding;
                ideal.Y = Math.Min(selectRectIntersection.Bottom, bestScreen.Bottom) - sizeOfControl.Height;
            }

            // As a last resort, position inside the lower right corner of the selection.
            if (double.IsNaN(ideal.X) || double.IsNaN(ideal.Y))
            {
                // Places the control inside the selection's lower right corner, inset by padding,
                // so it overlaps the selection.
                ideal = new System.Windows.Point(selectRectIntersection.Right - sizeOfControl.Width - padding, selectRectIntersection.Bottom - sizeOfControl.Height - padding);
            }
            return ideal;
        }

        /// <summary>
        /// This will make the current Window be at the "top" of the Z-stack, ensuring it will be displayed over
        /// other applications.  It is SetForegroundWindow, which is a user32.dll function
        /// </summary>
        /// <param name="window">The window to bring to the front of the display stack</param>
        public static void BringWindowToFront(Window window)
        {
            WindowInteropHelper wndHelper = new WindowInteropHelper(window);

            // The handle is zero until the window has been shown.
            SetForegroundWindow(wndHelper.Handle);
        }

        public static void BringWindowToFront(IntPtr hWnd)
        {
            SetForegroundWindow(hWnd);
        }
    }
}
