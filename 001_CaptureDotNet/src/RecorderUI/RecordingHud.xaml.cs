/*
 * Code-behind for the recording HUD control; it only loads its XAML layout.
 */
using System.Windows.Controls;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public partial class RecordingHud : UserControl
	{
		public RecordingHud()
		{
			InitializeComponent();
		}
	}
}
