/*
 * Code-behind whose constructor only builds the tooltip layout declared in its XAML; it holds no
 * state or logic.
 */
using System.Windows.Controls;

namespace CaptureDotNet.CaptureWindow
{
    /// <summary>
    /// Interaction logic for PresetItemToolTipContent.xaml
    /// </summary>
    public partial class PresetItemToolTipContent : UserControl
    {
        public PresetItemToolTipContent()
        {
            InitializeComponent();
        }
    }
}
