/*
 * Code-behind for a video user control; its content is defined in markup that the constructor
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for UniversalVideoControl.xaml
    /// </summary>
    public partial class UniversalVideoControl : UserControl
    {
        public UniversalVideoControl()
        {
            InitializeComponent();
        }
    }
}
