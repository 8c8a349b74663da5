// Stand-in for the WPFCommonControls.ExtensionMethods visual tree helper FindVisualAncestor.
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls.ExtensionMethods
{
	public static class VisualTreeExtensions
	{
		/// <summary>The nearest visual parent of type T, or null.</summary>
		public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
		{
			var parent = element == null ? null : VisualTreeHelper.GetParent(element);
			while (parent != null && !(parent is T))
				parent = VisualTreeHelper.GetParent(parent);
			return parent as T;
		}
	}
}
