/*
 * Attached State property that moves a FrameworkElement to the named visual state each time the
 * value changes, animating only when animations are enabled globally. Null or empty values are
 * ignored, and a non-empty value on any other element type throws ArgumentException.
 */
using System;
using System.Windows;
using WPFCommonControls.AttachedBehaviors;

namespace CaptureDotNet.Utils
{
	public class VisualStateWatcher
	{
		public static readonly DependencyProperty StateProperty
			= DependencyProperty.RegisterAttached("State",
			                                      typeof(string),
			                                      typeof(VisualStateWatcher),
			                                      new PropertyMetadata(TransitionToState));

		public static string GetState(DependencyObject obj)
		{
			return (string) obj.GetValue(StateProperty);
		}

		public static void SetState(DependencyObject obj, string value)
		{
			obj.SetValue(StateProperty, value);
		}

		/// <summary>
		/// Runs only when the value actually changes, so setting the same state name again does not
		/// repeat the transition.
		/// </summary>
		private static void TransitionToState(object sender, DependencyPropertyChangedEventArgs args)
		{
			var state = (string) args.NewValue;
			if (string.IsNullOrEmpty(state))
				return;

			if (sender is FrameworkElement fe)
			{
				VisualStateManager.GoToElementState(fe, state, VisualStateGlobalSettings.IsAnimationEnabled);
			}
			else
			{
				throw new ArgumentException("State is only supported on this type");
			}
		}
	}
}
