/*
 * Code-behind for the mini recording HUD control; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public partial class SnagitMiniRecordingHud : UserControl
	{
		public SnagitMiniRecordingHud()
		{
			InitializeComponent();
		}
	}
}
