/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined layout and adds
 * no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Interaction logic for AllInOneHud.xaml
	/// </summary>
	public partial class AllInOneHud : UserControl
	{
		public AllInOneHud()
		{
			InitializeComponent();
		}
	}
}
