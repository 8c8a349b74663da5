/*
 * Code-behind for an output options dialog built on CommonWindow; its constructor only loads the
 * XAML content and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;
using WPFCommonControls;

namespace CaptureDotNet.Sharing
{
    /// <summary>
    /// Interaction logic for OutputPreferencesDialog.xaml
    /// </summary>
    public partial class OutputOptionsDialog : CommonWindow
    {
        public OutputOptionsDialog()
        {
            InitializeComponent();
        }
    }
}
