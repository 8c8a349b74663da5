using System.Windows;
using System.Windows.Controls;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for ShareSettingsProgramView.xaml
	/// </summary>
	public partial class ShareSettingsProgramView : UserControl
	{
		/// <summary>
		/// Builds the two naming radio buttons declared in the markup.
		/// </summary>
		public ShareSettingsProgramView()
		{
			InitializeComponent();
		}
	}
}
