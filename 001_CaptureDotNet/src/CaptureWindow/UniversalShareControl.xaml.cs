/*
 * Code-behind for a share user control; everything it shows is declared in markup, which the
 * constructor loads through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for UniversalShareControl.xaml
    /// </summary>
    public partial class UniversalShareControl : UserControl
    {
        public UniversalShareControl()
        {
            InitializeComponent();
        }
    }
}
