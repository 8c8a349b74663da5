/*
 * Shares one object of any type down a WPF element tree through an inheritable attached property.
 * The static Get and Set accessors wrap GetValue and SetValue, and the change callback passes the
 * old and new values on to a second overload.
 */
using System.Windows;

namespace CaptureDotNet.CaptureWindow
{
	#region Attached Property

	/// <summary>
	/// Provides an attached property for easily and cleanly sharing a view-model context across
	/// a visual root or scope.
	/// </summary>
	public class CaptureViewModelContext
	{
		#region Accessors

		/// <summary>
		/// Returns the value set on the target or inherited from the nearest ancestor that sets it,
		/// or null if none does.
		/// </summary>
		public static object GetCaptureViewModelContext(DependencyObject target)
		{
			return target.GetValue(CaptureViewModelContextProperty);
		}

		public static void SetCaptureViewModelContext(DependencyObject target, object value)
		{
			target.SetValue(CaptureViewModelContextProperty, value);
		}
		#endregion

		#region Property Changed Callback

		private static void OnCaptureViewModelContextChanged(
			DependencyObject dObj,
			DependencyPropertyChangedEventArgs e)
		{
			// Unpacks the event args so the overload gets plain old and new values.
			OnCaptureViewModelContextChanged(
				dObj,
				e.OldValue,
				e.NewValue);
		}

		private static void OnCaptureViewModelContextChanged(
			DependencyObject dObj,
			object oldValue,
			object newValue)
		{
		}
		#endregion

		#region CaptureViewModelContext DependencyProperty

		/// <summary>
		/// The Inherits option lets descendants read a value set higher in the tree without setting
		/// it themselves; the default is null.
		/// </summary>
		public static readonly DependencyProperty CaptureViewModelContextProperty =
			 DependencyProperty.RegisterAttached(
				  "CaptureViewModelContext",
				  typeof(object),
				  typeof(CaptureViewModelContext),
				  new FrameworkPropertyMetadata(
						null,
						FrameworkPropertyMetadataOptions.Inherits,
						OnCaptureViewModelContextChanged)
			 );
		#endregion
	}
	#endregion
}
