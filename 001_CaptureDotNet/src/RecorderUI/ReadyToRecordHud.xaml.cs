/*
 * Code-behind for the ready-to-record HUD control; it only loads the XAML layout.
 */
using System.Windows.Controls;
using RecorderUI;
using ObsaDex.DependencyInjection;

namespace CaptureDotNet.RecorderUI
{
	public partial class ReadyToRecordHud : UserControl
	{
		public ReadyToRecordHud()
		{
			InitializeComponent();
		}
	}
}
