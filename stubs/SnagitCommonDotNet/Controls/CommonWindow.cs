// Stand-in for SnagitCommonDotNet.Controls.CommonWindow: the window base that the capture and output dialogs derive from.
using System.Windows;

namespace SnagitCommonDotNet.Controls
{
	public class CommonWindow : Window
	{
	}
}
