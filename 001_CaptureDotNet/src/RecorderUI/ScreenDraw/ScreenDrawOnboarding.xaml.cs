/*
 * Code-behind that only loads the control's XAML; it adds no state or logic.
 */
using System.Windows.Controls;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// Interaction logic for ScreenDrawOnboarding.xaml
    /// </summary>
    public partial class ScreenDrawOnboarding : UserControl
    {
        public ScreenDrawOnboarding()
        {
            InitializeComponent();
        }
    }
}
