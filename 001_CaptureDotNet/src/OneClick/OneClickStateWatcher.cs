/*
 * Drives an element's visual state from data through a string attached property named "State".
 * When the value changes to a non-empty string, the element is moved to that state with
 * VisualStateManager.GoToElementState. Transitions animate only when the global animation setting
 * allows it. Elements that are not FrameworkElements are rejected with an exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.OneClick
{
    /// <summary>
    ///     GoToElementState is put on a property
    /// </summary>
    public class OneClickStateWatcher
    {
        /// <summary>
        /// The change callback fires only when the value actually changes, so assigning the same
        /// state twice does not re-run the transition.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.RegisterAttached("State", typeof (string), typeof (OneClickStateWatcher),
                                                new PropertyMetadata(TransitionToState));

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
            Justification = "This is safe since these are static methods and do not access instance")]
        public static String GetState(DependencyObject obj)
        {
            return (String) obj.GetValue(StateProperty);
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
            Justification = "This is safe since these are static methods and do not access instance")]
        public static void SetState(DependencyObject obj, String value)
        {
            obj.SetValue(StateProperty, value);
        }

        private static void TransitionToState(object sender,
                                              DependencyPropertyChangedEventArgs args)
        {
            var state = (String) args.NewValue;

            // Clearing the property to null or empty leaves the element in whatever state it is
            // already in.
            if (String.IsNullOrEmpty(state))
                return;

            var element = sender as FrameworkElement;

            if (element != null)
            {
                // GoToElementState looks for state groups on the element itself rather than in a
                // control template.
                bool useTransitions = WPFCommonControls.AttachedBehaviors.VisualStateGlobalSettings.IsAnimationEnabled;

                VisualStateManager.GoToElementState(element, state, useTransitions);
            }
            else
            {
                // The state name is valid, but the target is not a FrameworkElement.
                throw new ArgumentException("State is only supported on this type");
            }
        }
    }
}
