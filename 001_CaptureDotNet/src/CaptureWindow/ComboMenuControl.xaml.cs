using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.Utilities;

namespace CaptureDotNet.CaptureWindow
{
	/// <summary>
	/// A combo menu is a pane with a flyaway gear menu attachment.
	/// </summary>
	public sealed partial class ComboMenuControl
	{
		/// <summary>
		/// Occurs when the popup opens.
		/// </summary>
		public event EventHandler Opened;

		/// <summary>
		/// Occurs when the popup closes.
		/// </summary>
		public event EventHandler Closed;

		/// <summary>
		/// Initializes a new instance of the <see cref="ComboMenuControl"/> class.
		/// </summary>
		public ComboMenuControl()
		{
			// Both gear buttons share one slot; IsButtonToggle picks the ToggleButton, which opens
			// the settings popup through its two-way IsChecked binding, or the plain Button, which
			// runs ButtonCommand.
			InitializeComponent();
		}

		#region Events

		/// <summary>
		/// Called when [gear button click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void OnGearButtonClick(object sender, RoutedEventArgs e)
		{
			// Bubbles ButtonClicked after the plain gear button's own Command has been invoked, so
			// ancestors can react without holding a reference to this control.
			RaiseEvent(new RoutedEventArgs(ButtonClickedEvent));
		}

		#endregion

		#region Bindable Properties

		#region Button Click Event

		/// <summary>
		/// ButtonClickedEvent field.
		/// </summary>
		public static readonly RoutedEvent ButtonClickedEvent =
				EventManager.RegisterRoutedEvent(
				"ButtonClicked",
				RoutingStrategy.Bubble,
				typeof(RoutedEventHandler),
				typeof(ComboMenuControl));

		/// <summary>
		/// Occurs when a combo button is clicked.
		/// </summary>
		public event RoutedEventHandler ButtonClicked
		{
			// Handlers are kept by the routed event system rather than a delegate field, so they
			// can also be attached from XAML on any ancestor.
			add { AddHandler(ButtonClickedEvent, value); }
			remove { RemoveHandler(ButtonClickedEvent, value); }
		}

		#endregion

		#region IsButtonVisible

		/// <summary>
		/// Dependency property for IsButtonVisible
		/// </summary>
		public static readonly DependencyProperty IsButtonVisibleProperty =
				DependencyProperty.Register(
				"IsButtonVisible",
				typeof(bool),
				typeof(ComboMenuControl),
				new PropertyMetadata(true));

		/// <summary>
		/// Get/Set the IsButtonVisible
		/// </summary>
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
		#endregion

		#region IsButtonToggle

		/// <summary>
		/// Dependency property for IsButtonToggle
		/// </summary>
		public static readonly DependencyProperty IsButtonToggleProperty =
				DependencyProperty.Register(
				"IsButtonToggle",
				typeof(bool),
				typeof(ComboMenuControl),
				new PropertyMetadata(true));

		/// <summary>
		/// Get/Set the IsButtonToggle
		/// </summary>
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
		#endregion

		#region SettingsPopupContent

		/// <summary>
		/// Dependency property for SettingsPopupContent
		/// </summary>
		public static readonly DependencyProperty SettingsPopupContentProperty =
				DependencyProperty.Register(
				"SettingsPopupContent",
				typeof(object),
				typeof(ComboMenuControl),
				new PropertyMetadata(null));

		/// <summary>
		/// Get/Set the Popup
		/// </summary>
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
		#endregion

		#region Header

		/// <summary>
		/// Dependency property for Header
		/// </summary>
		public static readonly DependencyProperty HeaderProperty =
				DependencyProperty.Register(
				"Header",
				typeof(string),
				typeof(ComboMenuControl),
				new PropertyMetadata(string.Empty));

		/// <summary>
		/// Get/Set the Header
		/// </summary>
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
		#endregion

		#region Icon

		/// <summary>
		/// Dependency property for Icon
		/// </summary>
		public static readonly DependencyProperty IconProperty =
				DependencyProperty.Register(
				"Icon",
				typeof(object),
				typeof(ComboMenuControl),
				new PropertyMetadata(null));

		/// <summary>
		/// Get/Set the Icon
		/// </summary>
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
		#endregion

		#region MenuItems

		/// <summary>
		/// Dependency property for MenuItems
		/// </summary>
		public static readonly DependencyProperty MenuItemsProperty =
				DependencyProperty.Register(
				"MenuItems",
				typeof(ObservableCollection<MenuItemVm>),
				typeof(ComboMenuControl),
				new PropertyMetadata(null));

		/// <summary>
		/// Get/Set the MenuItems
		/// </summary>
		public ObservableCollection<MenuItemVm> MenuItems
		{
			get
			{
				return (ObservableCollection<MenuItemVm>)GetValue(MenuItemsProperty);
			}
			set
			{
				SetValue(MenuItemsProperty, value);
			}
		}
		#endregion

		#region ButtonCommand

		/// <summary>
		/// Dependency property for ButtonCommand
		/// </summary>
		public static readonly DependencyProperty ButtonCommandProperty =
				DependencyProperty.Register(
				"ButtonCommand",
				typeof(ICommand),
				typeof(ComboMenuControl),
				new PropertyMetadata(null));

		/// <summary>
		/// Get/Set the ButtonCommand
		/// </summary>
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
		#endregion

		#region ButtonCommandParameter

		/// <summary>
		/// Dependency property for ButtonCommand parameter
		/// </summary>
		public static readonly DependencyProperty ButtonCommandParameterProperty =
				DependencyProperty.Register(
				"ButtonCommandParameter",
				typeof(object),
				typeof(ComboMenuControl),
				new PropertyMetadata(null));

		/// <summary>
		/// Get/Set the ButtonCommand parameter
		/// </summary>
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
		#endregion

		#region ButtonToolTip

		/// <summary>
		/// Dependency property for ButtonToolTip
		/// </summary>
		public static readonly DependencyProperty ButtonToolTipProperty =
				DependencyProperty.Register(
				"ButtonToolTip",
				typeof(string),
				typeof(ComboMenuControl),
				new PropertyMetadata(null));

		/// <summary>
		/// Get/Set the ButtonToolTip
		/// </summary>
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
		#endregion

		#region SettingsPopup Behavior

		/// <summary>
		/// Dependency property for PopupStaysOpen
		/// </summary>
		public static readonly DependencyProperty PopupStaysOpenProperty =
				DependencyProperty.Register(
				"PopupStaysOpen",
				typeof(bool),
				typeof(ComboMenuControl),
				new PropertyMetadata(false));

		/// <summary>
		/// Get/Set the PopupStaysOpen
		/// </summary>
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
		#endregion

		#endregion
		#region Property Changed Event Handlers

		/// <summary>
		/// Called when the settings popup got closed. Raises the Closed event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSettingsPopupClosed(object sender, EventArgs e)
		{
			// Closed is raised before focus moves back to the toggle button, so handlers run while
			// the popup state is already closed.
			Closed?.Invoke(this, EventArgs.Empty);
			// Returning focus to the gear keeps keyboard users on the control after the popup goes
			// away.
			ToggleGearButton?.Focus();
		}

		/// <summary>
		/// Called when the settings popup got opened. Raises the Opened event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSettingsPopupOpened(object sender, EventArgs e)
		{
			Opened?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}

	/// <summary>
	/// Handles any Win32 exceptions for dpi aware flags.
	/// </summary>
	internal class ComboMenuHandleWin32ExceptionsBehavior : Microsoft.Xaml.Behaviors.Behavior<ComboMenuControl>
	{
		/// <summary>
		/// On attached.
		/// </summary>
		protected override void OnAttached()
		{
			// Pairs with OnDetaching; the global handler is only hooked while a popup is open,
			// limiting how long exceptions are swallowed.
			AssociatedObject.Opened += ComboMenuPopup_Opened;
			AssociatedObject.Closed += ComboMenuPopup_Closed;
		}

		/// <summary>
		/// On detaching.
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.Opened -= ComboMenuPopup_Opened;
			AssociatedObject.Closed -= ComboMenuPopup_Closed;
		}

		/// <summary>
		/// On combomenu popup closed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ComboMenuPopup_Closed(object sender, EventArgs e)
		{
			// Must match the Opened subscription; a Closed without an earlier Opened just removes
			// nothing.
			Application.Current.DispatcherUnhandledException -= Current_DispatcherUnhandledException;
		}

		/// <summary>
		/// One combomenu popup opened.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ComboMenuPopup_Opened(object sender, EventArgs e)
		{
			Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
		}

		/// <summary>
		/// Hand off exceptions.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Threading.DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
		protected void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// Only Win32Exceptions whose stack trace mentions dpi, in any letter case, are marked
			// handled; every other exception stays unhandled and reaches other handlers.
			if (e.Exception is System.ComponentModel.Win32Exception && e.Exception.StackTrace.ToLower().Contains("dpi"))
			{
				e.Handled = true; // continue execution
			}
		}
	}
}
