/*
 * Code-behind for a WPF user control that only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace CaptureDotNet.Capture_UI
{
	public partial class TimeDelayPopupControl : UserControl
	{
		public TimeDelayPopupControl()
        {
            InitializeComponent();
        }
    }
}
