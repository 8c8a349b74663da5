/*
 * Code-behind whose constructor only builds the control declared in XAML; it holds no state.
 */
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for SelectionSettingsRegionView.xaml
    /// </summary>
    public partial class SelectionSettingsRegionView : UserControl
    {
        public SelectionSettingsRegionView()
        {
            InitializeComponent();
        }
    }
}
