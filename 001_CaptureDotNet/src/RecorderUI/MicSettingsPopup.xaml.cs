/*
 * Makes a microphone settings popup usable by keyboard and closes it on click-away. Down opens the
 * popup. While it is open, arrow keys walk focus through its content, and Return or Space select
 * or confirm a combo box item. Opening captures the mouse on this control in subtree mode, so a
 * press outside the control arrives here and closes the popup. Losing capture to anything outside
 * also closes it, and closing releases the capture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// Interaction logic for MicSettingsPopup.xaml
    /// </summary>
    public partial class MicSettingsPopup : UserControl
    {
        public MicSettingsPopup()
        {
            this.PreviewKeyDown += OnPreviewKeyDown;
            this.MouseDown += OnMouseDown;
            this.LostMouseCapture += OnLostMouseCapture;

            // InitializeComponent sets the named SettingsPopup field, so its handlers can only be
            // attached after this call. The control's own events can be hooked before it.
            InitializeComponent();

            SettingsPopup.Opened += OnSettingsPopupOpened;
            SettingsPopup.Closed += OnSettingsPopupClosed;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(SettingsPopup.IsOpen == false)
            {
                if(e.Key == Key.Down)
                {
                    SettingsPopup.IsOpen = true;
                    e.Handled = true;
                }
            }
            else
            {
                // GetFocusedElement returns null when nothing in the popup's focus scope has
                // focus. The null-conditional then skips the move, but the key is still marked
                // handled.
                switch(e.Key)
                {
                    case Key.Left:
                    case Key.Up:
                        (FocusManager.GetFocusedElement(SettingsPopup.Child) as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                        e.Handled = true;
                        break;
                    case Key.Right:
                    case Key.Down:
                        (FocusManager.GetFocusedElement(SettingsPopup.Child) as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        e.Handled = true;
                        break;
                }
            }
        }

        private void OnSettingsPopupOpened(object sender, System.EventArgs e)
        {
            Mouse.Capture(this, System.Windows.Input.CaptureMode.SubTree);
            SettingsPopup.Child.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        private void OnSettingsPopupClosed(object sender, System.EventArgs e)
        {
            // Releases capture only while this control still owns it, so capture another element
            // has taken in the meantime is left alone.
            if(Mouse.Captured == this)
            {
                Mouse.Capture(null);
            }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Under subtree capture, a press outside the control reports this control as its
            // original source. Presses on child elements carry their own source and are ignored
            // here.
            if(Mouse.Captured == this && e.OriginalSource == this)
            {
                SettingsPopup.IsOpen = false;
            }
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            if(Mouse.Captured != this && !IsMouseCaptureWithin)
            {
                SettingsPopup.IsOpen = false;
            }
        }

        private void OnComboBoxItemPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Return:
                case Key.Space:
                    var item = (ComboBoxItem)sender;
                    // A first press selects an unselected item and leaves the popup open. A second
                    // press on the now-selected item closes it.
                    if(item.IsSelected)
                    {
                        SettingsPopup.IsOpen = false;
                    }
                    else
                    {
                        item.IsSelected = true;
                    }
                    e.Handled = true;
                    break;
            }
        }
    }
}
