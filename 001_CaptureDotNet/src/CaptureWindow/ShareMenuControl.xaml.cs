/*
 * Code-behind for a XAML menu control that exposes its look and behavior as bindable dependency
 * properties and reports user actions outward. Clicking the gear button raises the bubbling
 * ButtonClicked routed event, so any ancestor can handle it. The settings popup's opened and
 * closed handlers raise the plain Opened and Closed events. Closing also returns keyboard focus to
 * the toggle gear button. These private handlers are connected through the markup loaded by
 * InitializeComponent.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// Interaction logic for ShareMenuControl.xaml
	/// </summary>
	public sealed partial class ShareMenuControl : UserControl
	{
		/// <summary>
		/// Plain CLR event, raised only by OnSettingsPopupOpened; unlike ButtonClicked it does not
		/// route through the element tree.
		/// </summary>
		public event EventHandler Opened;

		/// <summary>
		/// Plain CLR event, raised only by OnSettingsPopupClosed, before focus moves back to the
		/// gear button.
		/// </summary>
		public event EventHandler Closed;

		/// <summary>
		/// Converts the gear button's click into this control's own ButtonClicked event, sourced
		/// from this control rather than the inner button.
		/// </summary>
		private void OnGearButtonClick(object sender, System.Windows.RoutedEventArgs e)
		{
			RaiseEvent(new System.Windows.RoutedEventArgs(ButtonClickedEvent));
		}

		/// <summary>
		/// CLR wrapper so code and XAML can attach handlers to the routed event with normal event
		/// syntax.
		/// </summary>
		public event System.Windows.RoutedEventHandler ButtonClicked
		{
			add
			{
				AddHandler(ButtonClickedEvent, value);
			}
			remove
			{
				RemoveHandler(ButtonClickedEvent, value);
			}
		}

		public ShareMenuControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Bubble routing lets a parent window handle clicks from any nested menu without a direct
		/// reference to it.
		/// </summary>
		public static readonly System.Windows.RoutedEvent ButtonClickedEvent = System.Windows.EventManager.RegisterRoutedEvent("ButtonClicked", System.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(ShareMenuControl));
		/// <summary>
		/// Defaults to true, so the button shows unless a binding turns it off.
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsButtonVisibleProperty = System.Windows.DependencyProperty.Register("IsButtonVisible", typeof(bool), typeof(ShareMenuControl), new System.Windows.PropertyMetadata(true));

		public bool IsButtonVisible
		{
			get
			{
				return (bool)GetValue(IsButtonVisibleProperty);
			}
			set
			{
				SetValue(IsButtonVisibleProperty, value);
			}
		}

		/// <summary>
		/// Defaults to true, like IsButtonVisible.
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsButtonToggleProperty = System.Windows.DependencyProperty.Register("IsButtonToggle", typeof(bool), typeof(ShareMenuControl), new System.Windows.PropertyMetadata(true));

		public bool IsButtonToggle
		{
			get
			{
				return (bool)GetValue(IsButtonToggleProperty);
			}
			set
			{
				SetValue(IsButtonToggleProperty, value);
			}
		}

		/// <summary>
		/// Untyped, so any element or data object can be supplied; the default is null.
		/// </summary>
		public static readonly System.Windows.DependencyProperty SettingsPopupContentProperty = System.Windows.DependencyProperty.Register("SettingsPopupContent", typeof(object), typeof(ShareMenuControl), new System.Windows.PropertyMetadata());

		public object SettingsPopupContent
		{
			get
			{
				return GetValue(SettingsPopupContentProperty);
			}
			set
			{
				SetValue(SettingsPopupContentProperty, value);
			}
		}

		public static readonly System.Windows.DependencyProperty HeaderProperty = System.Windows.DependencyProperty.Register("Header", typeof(string), typeof(ShareMenuControl), new System.Windows.PropertyMetadata(string.Empty));

		public string Header
		{
			get
			{
				return (string)GetValue(HeaderProperty);
			}
			set
			{
				SetValue(HeaderProperty, value);
			}
		}

		public static readonly System.Windows.DependencyProperty IconProperty = System.Windows.DependencyProperty.Register("Icon", typeof(object), typeof(ShareMenuControl), new System.Windows.PropertyMetadata());

		public object Icon
		{
			get
			{
				return GetValue(IconProperty);
			}
			set
			{
				SetValue(IconProperty, value);
			}
		}

		/// <summary>
		/// No default collection, so the value is null until a binding or caller supplies a
		/// collection; each instance then holds its own.
		/// </summary>
		public static readonly System.Windows.DependencyProperty MenuItemsProperty = System.Windows.DependencyProperty.Register("MenuItems", typeof(System.Collections.ObjectModel.ObservableCollection<SnagitCommonDotNet.Utilities.MenuItemVm>), typeof(ShareMenuControl), new System.Windows.PropertyMetadata());

		public System.Collections.ObjectModel.ObservableCollection<SnagitCommonDotNet.Utilities.MenuItemVm> MenuItems
		{
			get
			{
				return (System.Collections.ObjectModel.ObservableCollection<SnagitCommonDotNet.Utilities.MenuItemVm>)GetValue(MenuItemsProperty);
			}
			set
			{
				SetValue(MenuItemsProperty, value);
			}
		}
		/// <summary>
		/// Command and parameter are separate properties so the same command can be reused with a
		/// different argument per menu.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ButtonCommandProperty = System.Windows.DependencyProperty.Register("ButtonCommand", typeof(ICommand), typeof(ShareMenuControl), new System.Windows.PropertyMetadata());

		public ICommand ButtonCommand
		{
			get
			{
				return (ICommand)GetValue(ButtonCommandProperty);
			}
			set
			{
				SetValue(ButtonCommandProperty, value);
			}
		}
		public static readonly System.Windows.DependencyProperty ButtonCommandParameterProperty = System.Windows.DependencyProperty.Register("ButtonCommandParameter", typeof(object), typeof(ShareMenuControl), new System.Windows.PropertyMetadata());

		public object ButtonCommandParameter
		{
			get
			{
				return GetValue(ButtonCommandParameterProperty);
			}
			set
			{
				SetValue(ButtonCommandParameterProperty, value);
			}
		}
		public static readonly System.Windows.DependencyProperty ButtonToolTipProperty = System.Windows.DependencyProperty.Register("ButtonToolTip", typeof(string), typeof(ShareMenuControl), new System.Windows.PropertyMetadata());

		public string ButtonToolTip
		{
			get
			{
				return (string)GetValue(ButtonToolTipProperty);
			}
			set
			{
				SetValue(ButtonToolTipProperty, value);
			}
		}
		/// <summary>
		/// Defaults to false.
		/// </summary>
		public static readonly System.Windows.DependencyProperty PopupStaysOpenProperty = System.Windows.DependencyProperty.Register("PopupStaysOpen", typeof(bool), typeof(ShareMenuControl), new System.Windows.PropertyMetadata(false));

		public bool PopupStaysOpen
		{
			get
			{
				return (bool)GetValue(PopupStaysOpenProperty);
			}
			set
			{
				SetValue(PopupStaysOpenProperty, value);
			}
		}

		/// <summary>
		/// The null check guards against the named gear button being unavailable when the popup
		/// closes.
		/// </summary>
		private void OnSettingsPopupClosed(object sender, System.EventArgs e)
		{
			Closed?.Invoke(this, System.EventArgs.Empty);
			ToggleGearButton?.Focus();
		}

		private void OnSettingsPopupOpened(object sender, System.EventArgs e)
		{
			Opened?.Invoke(this, System.EventArgs.Empty);
		}
	}
}
