/*
 * Code-behind for the capture footer; besides loading its XAML, it lets the arrow keys drive the
 * presets toggle button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for UniversalCaptureFooterControl.xaml
	/// </summary>
	public partial class UniversalCaptureFooterControl : UserControl
	{
		public UniversalCaptureFooterControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Up checks and Down unchecks the toggle; marking the key handled in the preview stage
		/// keeps it from reaching the button's own handling.
		/// </summary>
		private void PresetsToggleButton_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
			case Key.Down:
				PresetsToggleButton.IsChecked = false;
				e.Handled = true;
				break;
			case Key.Up:
				PresetsToggleButton.IsChecked = true;
				e.Handled = true;
				break;
			}
		}
	}
}
