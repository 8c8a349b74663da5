/*
 * Code-behind whose constructor only builds the XAML-declared view; it adds no handlers or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for ShareSettingsFileView.xaml
    /// </summary>
    public partial class ShareSettingsFileView : UserControl
    {
        public ShareSettingsFileView()
        {
            InitializeComponent();
        }
    }
}
