// Stand-in for WPFCommonControls.ColorPicker: a control that holds the chosen colour.
using System.Windows.Controls;

namespace WPFCommonControls
{
	public class ColorPicker : Control
	{
	}
}
