// Stand-in for WPFResources.StyleCatalog.ButtonProperties: attached button state that the button styles' triggers read.
using System.Windows;

namespace WPFResources.StyleCatalog
{
	public static class ButtonProperties
	{
		/// <summary>True while the button's dropdown is open; inherited, so the button's content can trigger on it.</summary>
		public static readonly DependencyProperty IsDropdownOpenProperty = DependencyProperty.RegisterAttached("IsDropdownOpen", typeof(bool), typeof(ButtonProperties),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		public static bool GetIsDropdownOpen(DependencyObject d) => (bool)d.GetValue(IsDropdownOpenProperty);
		public static void SetIsDropdownOpen(DependencyObject d, bool value) => d.SetValue(IsDropdownOpenProperty, value);
	}
}
