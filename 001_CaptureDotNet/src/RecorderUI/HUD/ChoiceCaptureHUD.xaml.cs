using System.Windows.Controls;

namespace CaptureDotNet.RecorderUI.HUD
{
    /// <summary>
    /// The recorder HUD's controls while the area is being selected.
    /// </summary>
    public partial class ChoiceCaptureHUD : UserControl
    {
        public ChoiceCaptureHUD()
        {
            InitializeComponent();
        }
    }
}
