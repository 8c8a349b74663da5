/*
 * Code-behind for an image user control; all of its content is defined in markup that the
 * constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for UniversalImageControl.xaml
    /// </summary>
    public partial class UniversalImageControl : UserControl
    {
        public UniversalImageControl()
        {
            InitializeComponent();
        }
    }
}
