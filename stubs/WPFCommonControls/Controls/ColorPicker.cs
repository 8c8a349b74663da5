// Stand-in for WPFCommonControls.ColorPicker: an empty control, there for the XAML that names it.
using System.Windows.Controls;

namespace WPFCommonControls
{
	public class ColorPicker : Control
	{
	}
}
