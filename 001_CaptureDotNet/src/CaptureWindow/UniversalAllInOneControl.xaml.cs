using System.Windows;
using System.Windows.Controls;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for UniversalAllInOneControl.xaml
	/// </summary>
	public partial class UniversalAllInOneControl : UserControl
	{
		/// <summary>
		/// Builds the all-in-one capture panel.
		/// </summary>
		public UniversalAllInOneControl()
		{
			InitializeComponent();
		}
	}
}
