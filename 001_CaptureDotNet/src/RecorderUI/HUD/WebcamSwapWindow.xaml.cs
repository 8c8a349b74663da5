using System.Windows;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// The small button window over a corner of the webcam preview.
    /// </summary>
    public partial class WebcamSwapWindow : Window
    {
        public WebcamSwapWindow()
        {
            InitializeComponent();
        }
    }
}
