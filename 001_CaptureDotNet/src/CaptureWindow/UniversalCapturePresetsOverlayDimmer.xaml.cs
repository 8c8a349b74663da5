/*
 * Code-behind that only builds the presets overlay dimmer from its XAML and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for UniversalCapturePresetsOverlayDimmer.xaml
	/// </summary>
	public partial class UniversalCapturePresetsOverlayDimmer : UserControl
	{
		public UniversalCapturePresetsOverlayDimmer()
		{
			InitializeComponent();
		}
	}
}
