namespace CaptureDotNet.RecorderUI
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;

	/// <summary>
	/// Popup dialog for configuring HUD settings.
	/// </summary>
	public partial class CursorSettingsPopup : System.Windows.Controls.UserControl
	{
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CursorSettingsPopup()
		{
			this.InitializeComponent();

			// Preview (tunnelling) catches arrow keys before focused children consume them, so
			// they move focus between items instead.
			this.PreviewKeyDown += this.OnPreviewKeyDown;
			this.MouseDown += this.OnMouseDown;
			this.LostMouseCapture += this.OnLostMouseCapture;

			this.SettingsPopup.Opened += this.OnSettingsPopupOpened;
			this.SettingsPopup.Closed += this.OnSettingsPopupClosed;
		}

		#endregion

		#region Private Methods

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// If no element inside the popup has focus, the lookup returns null and the key is
			// swallowed with no focus change.
			if (this.SettingsPopup.IsOpen)
			{
				switch (e.Key)
				{
					case Key.Up:
					case Key.Left:
						(FocusManager.GetFocusedElement(this.SettingsPopup.Child) as UIElement)?
							.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
						e.Handled = true;
						break;
					case Key.Right:
					case Key.Down:
						(FocusManager.GetFocusedElement(this.SettingsPopup.Child) as UIElement)?
							.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
						e.Handled = true;
						break;
					default:
						break;
				}
			}
			else
			{
				// Down on the closed control opens the panel, like opening a drop-down list.
				if (e.Key == Key.Down)
				{
					this.SettingsPopup.IsOpen = true;
					e.Handled = true;
				}
			}
		}

		private void OnSettingsPopupOpened(object sender, EventArgs e)
		{
			// Pop up will receive all mouse messages until closed...
			Mouse.Capture(this, CaptureMode.SubTree);

			// Give keyboard focus to pop up...
			this.SettingsPopup.Child.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		/// <summary>
		/// Capture is released only while this control holds it, so capture owned by another
		/// element is not cleared.
		/// </summary>
		private void OnSettingsPopupClosed(object sender, EventArgs e)
		{
			// Release mouse capture...
			if (Mouse.Captured == this)
			{
				Mouse.Capture(null);
			}
		}

		/// <summary>
		/// With SubTree capture, clicks outside the control reach here with this control itself as
		/// the source; clicks inside come from children.
		/// </summary>
		private void OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// NOTE: Close the pop up if the user clicks anywhere but the pop up itself...
			if (Mouse.Captured == this && e.OriginalSource == this)
			{
				this.SettingsPopup.IsOpen = false;
			}
		}

		/// <summary>
		/// Capture passing to a descendant keeps the panel open; capture lost to anything outside
		/// the subtree closes it.
		/// </summary>
		private void OnLostMouseCapture(object sender, MouseEventArgs e)
		{
			// NOTE: The pop up doesn't receive lost focus messages because it launches a new top level window.
			if (Mouse.Captured != this && !this.IsMouseCaptureWithin)
			{
				this.SettingsPopup.IsOpen = false;
			}
		}

		private void OnComboBoxItemPreviewKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Return:
				case Key.Space:
					ComboBoxItem item = (ComboBoxItem)sender;
					if (item.IsSelected)
					{
						this.SettingsPopup.IsOpen = false;
					}
					else
					{
						item.IsSelected = true;
					}
					e.Handled = true;
					break;
				default:
					break;
			}
		}

		#endregion
	}
}
