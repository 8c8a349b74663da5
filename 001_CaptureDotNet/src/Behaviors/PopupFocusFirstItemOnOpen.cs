/*
 * When the attached popup opens, keyboard focus goes to the first Button found in the popup
 * content's visual tree. If no button exists, or the popup has no child, nothing is focused.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace CaptureDotNet.Behaviors
{
    internal class PopupFocusFirstItemOnOpen : Behavior<Popup>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Opened += Popup_OnOpened;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= Popup_OnOpened;
        }

        private void Popup_OnOpened(object sender, System.EventArgs e)
        {
            (FindFirstMenuItem((sender as Popup)?.Child))?.Focus();
        }

        /// <summary>
        /// The search is depth-first: each child is checked, then all of its descendants, before
        /// the next sibling. So a button nested inside the first child wins over a button that is a
        /// later sibling. A null parent returns null.
        /// </summary>
        private static Button FindFirstMenuItem(DependencyObject parent)
        {
            if (parent == null)
            {
                return null;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if (child is Button button)
                    return button;

                var result = FindFirstMenuItem(child);

                if (result != null)
                    return result;
            }

            return null;
        }
    }
}
