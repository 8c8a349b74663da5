/*
 * Code-behind for an effects-editing user control; its content comes entirely from markup loaded
 * by the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for UniversalEditEffectsControl.xaml
    /// </summary>
    public partial class UniversalEditEffectsControl : UserControl
    {
        public UniversalEditEffectsControl()
        {
            InitializeComponent();
        }
    }
}
