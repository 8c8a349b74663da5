using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace ObsaDex.Galvavo.AttachedBehaviors
{
    /// <summary>
    /// Causes a panel to scroll the associated ComboBox menu such that the selected MenuItem is brought into view.
    /// </summary>
    public class ComboMenuScrollToBehavior : Behavior<Panel>
    {
        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        /// <remarks>
        /// Override this to hook up functionality to the AssociatedObject.
        /// </remarks>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.IsVisibleChanged += AssociatedObject_IsVisibleChanged;
        }

        /// <summary>
        /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        /// <remarks>
        /// Override this to unhook functionality from the AssociatedObject.
        /// </remarks>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.IsVisibleChanged -= AssociatedObject_IsVisibleChanged;
        }

        /// <summary>
        /// Runs on both show and hide, so a checked item is also brought into view when the panel
        /// becomes hidden.
        /// </summary>
        private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The foreach casts every child to MenuItem, so a child of any other type throws
            // InvalidCastException; the panel must hold only MenuItems.
            foreach (MenuItem menuItem in AssociatedObject.Children)
            {
                // IsChecked is a bool, so the check is on the first checked item; only that one is
                // scrolled to, even if several are checked.
                if (menuItem != null && menuItem.IsChecked == true)
                {
                    menuItem.BringIntoView();
                    return;
                }
            }
        }
    }
}
