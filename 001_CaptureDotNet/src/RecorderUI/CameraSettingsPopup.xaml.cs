namespace CaptureDotNet.RecorderUI
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;

	using WPFCommonControls;

	/// <summary>
	/// Popup dialog for configuring HUD settings.
	/// </summary>
	public partial class CameraSettingsPopup : System.Windows.Controls.UserControl
	{
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CameraSettingsPopup()
		{
			// Handlers are attached after InitializeComponent because the named popup only exists
			// once the markup has loaded.
			this.InitializeComponent();

			// Preview (tunnelling) lets the arrow keys be taken here before a focused ComboBox
			// uses them to change its selection.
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
			// If nothing inside the popup has focus, the lookup gives null and the arrow key is
			// swallowed without moving.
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
				// Down on the closed control opens the panel, mirroring how a drop-down list
				// opens.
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
		/// Capture is released only if this control still holds it, so capture taken by another
		/// element is left alone.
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
		/// Under SubTree capture, a click outside the control is routed here with this control as
		/// the source, while clicks inside come from a child.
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
		/// Capture moving to a child, such as an open ComboBox list, keeps the panel open; losing
		/// it outside the subtree closes it.
		/// </summary>
		private void OnLostMouseCapture(object sender, MouseEventArgs e)
		{
			// NOTE: The pop up doesn't receive lost focus messages because it launches a new top level window.
			if (Mouse.Captured != this && !this.IsMouseCaptureWithin)
			{
				this.SettingsPopup.IsOpen = false;
			}
		}

		/// <summary>
		/// The first Enter or Space selects the item and the second, on the already selected item,
		/// closes the panel.
		/// </summary>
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
					// Marked handled so the ComboBox does not also act on the key.
					e.Handled = true;
					break;
				default:
					break;
			}
		}

		#endregion
	}
}
