/*
 * Code-behind that only runs InitializeComponent to build the view declared in its XAML, with no
 * further logic.
 */
using CaptureDotNet.ViewModel;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for SelectionSettingsClipboardView.xaml
    /// </summary>
    public partial class SelectionSettingsClipboardView : UserControl
    {
        public SelectionSettingsClipboardView()
        {
            InitializeComponent();
        }
    }
}
