using Screen = System.Windows.Forms.Screen;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow
{
    /// <summary>
    /// Class that exposes the virtual screen dimensions from SystemParameters and the working area of the primary screen
    /// </summary>
    public static class SystemParameters
    {
        public static double VirtualScreenLeft { get { return System.Windows.SystemParameters.VirtualScreenLeft; } }
        public static double VirtualScreenTop { get { return System.Windows.SystemParameters.VirtualScreenTop; } }
        public static double VirtualScreenWidth { get { return System.Windows.SystemParameters.VirtualScreenWidth; } }
        public static double VirtualScreenHeight { get { return System.Windows.SystemParameters.VirtualScreenHeight; } }

        // Primary Screen dimensions from its working area
        public static double PrimaryScreenLeft { get { return Screen.PrimaryScreen.WorkingArea.Left; } }
        public static double PrimaryScreenTop { get { return Screen.PrimaryScreen.WorkingArea.Top; } }
        public static double PrimaryScreenWidth { get { return Screen.PrimaryScreen.WorkingArea.Width; } }
        public static double PrimaryScreenHeight { get { return Screen.PrimaryScreen.WorkingArea.Height; } }
    }
}
