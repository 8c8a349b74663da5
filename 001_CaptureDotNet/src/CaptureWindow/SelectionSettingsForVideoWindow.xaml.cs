/*
 * Code-behind that only runs InitializeComponent to create the XAML-declared control; there is no
 * other behavior.
 */
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for SelectionSettingsForVideoWindow.xaml
    /// </summary>
    public partial class SelectionSettingsForVideoWindow : UserControl
    {
        public SelectionSettingsForVideoWindow()
        {
            InitializeComponent();
        }
    }
}
