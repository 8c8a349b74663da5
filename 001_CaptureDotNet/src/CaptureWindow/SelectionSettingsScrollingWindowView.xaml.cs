/*
 * Code-behind that only calls InitializeComponent to create the control laid out in XAML, with
 * nothing else.
 */
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for SelectionSettingsScrollingWindowView.xaml
    /// </summary>
    public partial class SelectionSettingsScrollingWindowView : UserControl
    {
        public SelectionSettingsScrollingWindowView()
        {
            InitializeComponent();
        }
    }
}
