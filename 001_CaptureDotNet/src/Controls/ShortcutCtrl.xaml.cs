namespace CaptureDotNet.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using SnagitCommonDotNet.Utilities;
    /// <summary>
    /// Interaction logic for ShortcutCtrl.xaml
    /// </summary>
    public partial class ShortcutCtrl : UserControl
    {
        /// <summary>Items used for maintaining KeyDown notification</summary>
        private Key _keyDown;
        /// <summary>Items used for maintaining KeyDown notification</summary>
        private ModifierKeys _modifiersDown;
        /// <summary>Prior hotkey field used for undo feature</summary>
        private Key? _priorHotKey = null;
        /// <summary>Prior modifier field used for undo feature</summary>
        private ModifierKeys _priorModifiers;

        /// <summary>
        /// Control initializer
        /// </summary>
        public ShortcutCtrl()
        {
            // InitializeComponent has to run first, because hotkeyCtrl is null until then.
            this.InitializeComponent();

            // Prevent dragging text from control
            DataObject.AddCopyingHandler(this.hotkeyCtrl, new DataObjectCopyingEventHandler(this.NoDragCopy));
        }

        /// <summary>
        /// Control's DataContext - This data declares everything used for command rendering
        /// </summary>
        private IProfile Profile
        {
            // Null when the DataContext is missing or not an IProfile. Handlers other than Loaded
            // use it without a null check.
            get { return this.DataContext as IProfile; }
        }

        /// <summary>
        /// UserControl has loaded: Initialize default values and state
        /// </summary>
        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Interaction/rendering bug in Expression Blend prevents remove DesignMode value
            if(DesignerProperties.GetIsInDesignMode(this))
                this.ValidatePopup.IsOpen = false;

            // No state is set until a profile is bound.
            if(this.Profile == null)
                return;

            // Initialize HotKey state machine in dormant mode
            this.Profile.HotKeyState = HotKeyStateEnum.Dormant;
        }

        /// <summary>
        /// Textbox control received focus
        /// </summary>
        private void HotkeyCtrlGotFocus(object sender, RoutedEventArgs e)
        {
            // Focus starts capture. HotKeyValid is reset so that an earlier error stops showing.
            this.Profile.HotKeyState = HotKeyStateEnum.Waiting;
            // A valid flag of true hides the error popup state.
            this.Profile.HotKeyValid = true;

            // NOTE: This prevents the user from right-clicking or mouse clicking to insert a character into the textbox interrupting text selection.
            // This is done so that if right-clicking focus event handling behaves consistently.
            this.hotkeyCtrl.Dispatcher.BeginInvoke((Action)(() => this.hotkeyCtrl.SelectAll()));
        }

        /// <summary>
        /// Textbox control lost focus
        /// </summary>
        private void HotkeyCtrlLostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus and LostKeyboardFocus both come here, so this handler can run twice for
            // one focus change.
            this.Profile.HotKeyState = HotKeyStateEnum.Canceling;
            this.Profile.HotKeyValid = true;
            // The undo snapshot is cleared, so the next assignment records a new prior hotkey.
            this._priorHotKey = null;
        }

        /// <summary>
        /// KeyDown event triggered by hotkey text box control
        /// </summary>
        /// <param name="e">KeyDown arguments </param>
        /// <remarks>
        /// This is a preview event, but has the same effect as if this was a non-preview event since this control fully handles key
        /// events.
        /// </remarks>
        private void HotkeyCtrlPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // ShortcutHelper.GetKey resolves the key that was pressed. The modifiers are stored
            // with it so KeyUp can tell a repeat of this key from a new one.
            this._keyDown = ShortcutHelper.GetKey(e);
            this._modifiersDown = e.KeyboardDevice.Modifiers;

            // Reset the validation state of the hotkey
            this.Profile.HotKeyValid = true;

            // Process the keys
            if(this._keyDown == Key.Tab)
                return;
            else if(this._keyDown == Key.Escape)
            {
                // Escape key will cancel an Add operation
                if(this.Profile.HotKeyState == HotKeyStateEnum.WaitAnother)
                    this.UndoButtonClick(this, null);
            }
            else if(ShortcutHelper.IsModifierKey(this._keyDown))
            {
                // Wait for user to finish entering hotkey
                this.SetPendingOperation(Key.None, this._modifiersDown);
            }
            else if(ShortcutHelper.SupportedShortcut(this._keyDown, this._modifiersDown))
            {
                // user pressed a supported key, perform key assignment
                this.AssignHotKeyImmediately(this._keyDown, this._modifiersDown);
            }
            else
            {
                // Only when the combination is unsupported does the flag become false, and this
                // sets the error text.
                this.Profile.HotKeyValid = false;

                // Tell why this hotkey is not supported
                this.Profile.HotKeyError = string.Format(CaptureDotNetRes.OneClick.UnsupportedHotKey,
                    ShortcutHelper.KeystrokeToString(this._keyDown, this._modifiersDown));
            }
            // Tab is not marked handled, so focus can move away. Every other key is swallowed so
            // that no text is typed.
            e.Handled = true;
        }

        /// <summary>
        /// KeyUp event triggered by hotkey text box control
        /// </summary>
        /// <param name="e">KeyUp arguments </param>
        /// <remarks>
        /// KeyUp event is required since some modifier key combinations do not immediately trigger an OnKeyDown event, but combos
        /// w/ other keys do not trigger an OnKeyUp event...
        /// </remarks>
        private void HotkeyCtrlPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // A modifier-only pending state goes back to Waiting on release, so a lone Ctrl is
            // never committed.
            if(this.Profile.PendingKey.HasValue && this.Profile.PendingKey == Key.None && this.Profile.PendingModifiers != ModifierKeys.None)
                this.Profile.HotKeyState = HotKeyStateEnum.Waiting;

            // Some combinations send only KeyUp, so assignment is also tried here.
            Key key = ShortcutHelper.GetKey(e);
            ModifierKeys modifiers = e.KeyboardDevice.Modifiers;

            // Make sure that the keys being operated on aren't coming from this.OnKeyDown
            if(key != Key.None && (key != this._keyDown || modifiers != this._modifiersDown))
            {
                // Have sufficient form of supported shortcut? If so, complete hotkey modification
                if(ShortcutHelper.SupportedShortcut(key, modifiers))
                    this.AssignHotKeyImmediately(key, modifiers);
            }

            // The KeyDown record is cleared so the next release is not compared against an old
            // key.
            this._keyDown = Key.None;
            this._modifiersDown = ModifierKeys.None;
            e.Handled = true;
        }

        /// <summary>
        /// Undo button handler
        /// </summary>
        private void UndoButtonClick(object sender, MouseButtonEventArgs e)
        {
            // Restore prior state
            this.Profile.PendingKey = this._priorHotKey;
            // The prior key can be null, and HotKeyDisplayConverter then shows the assigned
            // hotkey.
            this.Profile.PendingModifiers = this._priorModifiers;
            // Assigning is what tells the profile to apply the pending values.
            this.Profile.HotKeyState = HotKeyStateEnum.Assigning;
        }

        /// <summary>
        /// Delete of a single shortcut pressed
        /// </summary>
        private void DeleteButtonClick(object sender, MouseButtonEventArgs e)
        {
            // Deletion is done by whatever observes the state. This control only signals it.
            this.Profile.HotKeyState = HotKeyStateEnum.Deleting;
        }

        /// <summary>
        /// Set a pending operation
        /// </summary>
        private void SetPendingOperation(Key? key, ModifierKeys modifiers)
        {
            // A null key means nothing is pending, while Key.None with modifiers set means only
            // modifiers are held.
            this.Profile.PendingKey = key;
            this.Profile.PendingModifiers = modifiers;
            // The state is set after the values, so anything reacting to the state reads the new
            // key.
            this.Profile.HotKeyState = HotKeyStateEnum.Pending;
        }

        /// <summary>
        /// Immediately Accept a hotkey assignment operation.
        /// </summary>
        private void AssignHotKeyImmediately(Key key, ModifierKeys modifiers)
        {
            // Store hotkey state.
            if(!this._priorHotKey.HasValue)
            {
                // The snapshot is taken once per focus session. Later assignments keep the first
                // hotkey so that undo returns to it.
                this._priorHotKey = this.Profile.HotKey;
                this._priorModifiers = this.Profile.HotKeyModifiers;
            }

            // Ensure the pending shortcut is the hotkey we are going to try to set.
            this.SetPendingOperation(key, modifiers);

            // speculate that the assignment won't work
            this.Profile.HotKeyError = CaptureDotNetRes.OneClick.HotkeyInUse;

            // GUI only - build proper UI commands for adding this as a valid hotkey
            this.Profile.HotKeyState = HotKeyStateEnum.Assigning;

            // Mark control for another hotkey
            this.Profile.HotKeyState = HotKeyStateEnum.WaitAnother;
        }

        /// <summary>
        /// Any content control (hotkey tag) mouse down
        /// </summary>
        private void ContentControlMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Control visual state management, when changing content
            ContentControl con = (ContentControl)sender;
            // Any click on the error content clears the invalid state and closes the error
            // display.
            if(con != null)
                this.Profile.HotKeyValid = true;
        }

        /// <summary>
        /// Do not allow ContextMenu to be displayed
        /// </summary>
        private void ShortcutCtrlContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // NOTE: This interferes w/ operation of the control since right-click is the standard gesture for deleting
            // a shortcut, but does not work The first click on the control indicates focus, the second click displays a component,
            // but does not delete the single binding. Either entry data int he textbox OR left-cicking the appropriate button
            // provides deletion capability.
            e.Handled = true;
        }

        /// <summary>
        /// Do not allow copying control as drag/drop text
        /// </summary>
        private void NoDragCopy(object sender, DataObjectCopyingEventArgs e)
        {
            // Only drag copies are cancelled, so keyboard or menu copy still works.
            if(e.IsDragDrop)
                e.CancelCommand();
        }
    }
}
