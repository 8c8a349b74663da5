using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace ObsaDex.Galvavo.AttachedBehaviors
{
   /// <summary>
   /// A behavior for a button that selects the parent list box item when
   /// the button is clicked.
   /// </summary>
   public class SelectListBoxItemFromButtonBehavior : Behavior<Button>
   {
      private Button _attachedElement;

      /// <summary>
      /// Called after the behavior is attached to an AssociatedObject.
      /// </summary>
      /// <remarks>
      /// Override this to hook up functionality to the AssociatedObject.
      /// </remarks>
      protected override void OnAttached()
      {
         _attachedElement = AssociatedObject;
         _attachedElement.Click += AttachedElementClick;
      }

      /// <summary>
      /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
      /// </summary>
      /// <remarks>
      /// Override this to unhook functionality from the AssociatedObject.
      /// </remarks>
      protected override void OnDetaching()
      {
         // Uses the stored reference, which stays the same as AssociatedObject for as long as the
         // behavior is attached.
         _attachedElement.Click -= AttachedElementClick;
      }

      private void AttachedElementClick(object sender, EventArgs e)
      {
         // The ancestor is found through the visual tree, starting from this button, not from the
         // sender.
         var parentListBoxItem = _attachedElement.FindVisualAncestor<ListBoxItem>();

         // A button outside any ListBoxItem, such as one in a template not yet in a list, does
         // nothing.
         if (parentListBoxItem == null)
         {
            return;
         }

         // Selecting through the item leaves the choice between single and multiple selection to
         // the owning ListBox.
         parentListBoxItem.IsSelected = true;
      }
   }
}
