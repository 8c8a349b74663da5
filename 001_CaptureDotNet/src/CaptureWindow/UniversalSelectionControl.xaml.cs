/*
 * Code-behind for a selection user control; the constructor only loads the markup that defines its
 * whole content.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for UniversalSelectionControl.xaml
    /// </summary>
    public partial class UniversalSelectionControl : UserControl
    {
        public UniversalSelectionControl()
        {
            InitializeComponent();
        }
    }
}
