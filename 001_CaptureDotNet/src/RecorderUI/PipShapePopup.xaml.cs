/*
 * Drives the keyboard and mouse behavior of the settings popup hosted in this control. Pressing
 * Down opens the popup. While it is open, the arrow keys move focus among its contents, and the
 * mouse is captured on this control's subtree so that a click outside can close it. Closing the
 * popup releases that capture, and losing capture to anything outside the subtree also closes the
 * popup. Return or Space on a combo box item selects that item, or closes the popup if the item is
 * already selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// Interaction logic for PipShapePopup.xaml
    /// </summary>
    public partial class PipShapePopup : UserControl
    {
        public PipShapePopup()
        {
            InitializeComponent();

            // A preview event tunnels from the root, so this control sees arrow keys before child
            // elements such as the combo box items can act on them.
            PreviewKeyDown += OnPreviewKeyDown;
            MouseDown += OnMouseDown;
            LostMouseCapture += OnLostMouseCapture;

            SettingsPopup.Opened += OnSettingsPopupOpened;
            SettingsPopup.Closed += OnSettingsPopupClosed;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (SettingsPopup.IsOpen)
            {
                switch (e.Key)
                {
                    // Up and Left step focus backward from whichever element has focus inside the
                    // popup content. Marking the event handled keeps the key from also changing
                    // focus or selection elsewhere.
                    case Key.Up:
                    case Key.Left:
                        (FocusManager.GetFocusedElement(SettingsPopup.Child) as UIElement)?.MoveFocus(
                            new TraversalRequest(FocusNavigationDirection.Previous));
                        e.Handled = true;
                        break;
                    case Key.Down:
                    case Key.Right:
                        (FocusManager.GetFocusedElement(SettingsPopup.Child) as UIElement)?.MoveFocus(
                            new TraversalRequest(FocusNavigationDirection.Next));
                        e.Handled = true;
                        break;
                }
            }
            else
            {
                if (e.Key == Key.Down)
                {
                    SettingsPopup.IsOpen = true;
                    e.Handled = true;
                }
            }
        }

        private void OnSettingsPopupOpened(object sender, EventArgs e)
        {
            // Capture the mouse to recieve MouseDown events, even when
            // the mouse device is over another part of our window.
            Mouse.Capture(this, System.Windows.Input.CaptureMode.SubTree);

            // Focuses the first focusable element in the popup so the arrow-key handling has a
            // focused element to move from.
            SettingsPopup.Child.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        private void OnSettingsPopupClosed(object sender, EventArgs e)
        {
            // Only a capture held by this control is released, so a capture taken by another
            // element is left alone.
            if (Mouse.Captured == this)
                Mouse.Capture(null);
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (Mouse.Captured == this)
            {
                // Close when mouse is down anywhere but over the settings toggle or other
                // parts of our window.
                if (e.OriginalSource == this)
                {
                    // With SubTree capture, a click outside this control's subtree is reported
                    // with this control as its original source, so only such clicks close the
                    // popup.
                    SettingsPopup.IsOpen = false;
                }
            }
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Mouse.Captured is null when alt-tabbing or
            // context menu or popup window has also captured the mouse.
            if (Mouse.Captured != this && !IsMouseCaptureWithin)
            {
                // Capture moving to an element inside this control's subtree keeps the popup open,
                // while capture moving anywhere else closes it.
                SettingsPopup.IsOpen = false;
            }
        }

        private void OnComboBoxItemPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                case Key.Space:
                    // The sender is cast without a check, so this handler must only be attached to
                    // ComboBoxItem elements.
                    var listItem = (ComboBoxItem)sender;

                    if (!listItem.IsSelected)
                    {
                        listItem.IsSelected = true;
                    }
                    else
                    {
                        // Selecting an already-selected item closes the settings popup.
                        SettingsPopup.IsOpen = false;
                    }

                    e.Handled = true;
                    break;
            }
        }
    }
}
