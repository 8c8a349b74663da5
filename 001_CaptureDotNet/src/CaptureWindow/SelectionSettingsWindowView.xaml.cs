/*
 * Code-behind that only calls InitializeComponent to create the control laid out in XAML, with
 * nothing else.
 */
using CaptureDotNet.ViewModel;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for SelectionSettingsWindowView.xaml
    /// </summary>
    public partial class SelectionSettingsWindowView : UserControl
    {
        public SelectionSettingsWindowView()
        {
            InitializeComponent();
        }
    }
}
