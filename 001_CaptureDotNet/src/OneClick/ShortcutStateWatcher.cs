using System.Windows;
using CaptureDotNet.Controls;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.ExtensionMethods;

namespace CaptureDotNet.OneClick
{
    /// <summary>
    /// The shortcut state watcher.
    /// </summary>
    public class ShortcutStateWatcher
    {
        /// <summary>
        /// The state.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The get state result.
        /// </returns>
        public static string GetState(DependencyObject obj)
        {
            return (string)obj.GetValue(StateProperty);
        }

        /// <summary>
        /// The set state.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetState(DependencyObject obj, string value)
        {
            obj.SetValue(StateProperty, value);
        }

        /// <summary>
        /// The State attached property
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.RegisterAttached("State", typeof(string), typeof(ShortcutStateWatcher), 
            new PropertyMetadata(TransitionToState));
        
        /// <summary>
        /// The transition to state.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private static void TransitionToState(object sender, DependencyPropertyChangedEventArgs args)
        {
            // First validate the correctness of the sender.
            var frameworkElement = sender as FrameworkElement;
            if (frameworkElement == null)
            {
                return;
            }

            // Find the associated shortcut. The UI is supposed to be as such that the 
            // shortcut will always be the parent of the object on which we are watching
            // the state.
            var shortcut = (frameworkElement.Parent as ShortcutCtrl) ?? frameworkElement.FindVisualAncestor<ShortcutCtrl>();
            if (shortcut == null)
            {
                return;
            }

            // Next validate the new value.
            var newstate = (string)args.NewValue;
            // A null or empty name, such as the converter's empty result, leaves the current
            // visual state as it is. The transition is made without animation.
            if (string.IsNullOrEmpty(newstate))
            {
                return;
            }
            
            // Finally, if an association exists and the new value is good then
            // transition to the new state.
            VisualStateManager.GoToState(shortcut, newstate, false);
        }
    }
}
