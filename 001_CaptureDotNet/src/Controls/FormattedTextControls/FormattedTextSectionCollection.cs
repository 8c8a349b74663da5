/*
 * Keeps sections as UI elements, with the owning control as both visual and logical parent.
 */
using System.Windows;
using System.Windows.Controls;

namespace CaptureDotNet.Controls.FormattedTextControls
{
	public class FormattedTextSectionCollection : UIElementCollection
	{
		public FormattedTextSectionCollection(FormattedTextControl parent) : base(parent, parent)
		{
		}
	}
}
