using System.Windows;
using System.Windows.Controls;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for UCEPresetsAreaControl.xaml
	/// </summary>
	public partial class UCEPresetsAreaControl : UserControl
	{
		/// <summary>
		/// Builds the expander that holds the preset areas.
		/// </summary>
		public UCEPresetsAreaControl()
		{
			InitializeComponent();
		}
	}
}
