/*
 * Code-behind for a window menu user control; the constructor only loads the markup defining its
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for WindowMenuControl.xaml
    /// </summary>
    public partial class WindowMenuControl : UserControl
    {
        public WindowMenuControl()
        {
            InitializeComponent();
        }
    }
}
