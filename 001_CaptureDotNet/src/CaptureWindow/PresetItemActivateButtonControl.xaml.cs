/*
 * Code-behind that only loads its XAML layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for PresetItemActivateButtonControl.xaml
	/// </summary>
	public partial class PresetItemActivateButtonControl : UserControl
	{
		public PresetItemActivateButtonControl()
		{
			InitializeComponent();
		}
	}
}
