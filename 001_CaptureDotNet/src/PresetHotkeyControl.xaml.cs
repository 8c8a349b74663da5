using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CaptureDotNet.CaptureWindow;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using Res = SnagitCommonDotNetRes.Resources;
using UserControl = System.Windows.Controls.UserControl;

namespace CaptureDotNet
{
    /// <summary>
    /// Interaction logic for PresetHotkeyControl.xaml.
    /// </summary>
    public partial class PresetHotkeyControl : UserControl
    {
        #region Constants and Fields

        /// <summary>
        /// Changes to the key or the modifiers both rerun UpdateText, so the display follows
        /// whichever one is set.
        /// </summary>
        public static readonly DependencyProperty HotKeyProperty =
            DependencyProperty.Register("HotKey",
                typeof(Key),
                typeof(PresetHotkeyControl),
                new PropertyMetadata(OnUpdateText));

        public static readonly DependencyProperty HotKeyModifiersProperty =
            DependencyProperty.Register("HotKeyModifiers",
                typeof(ModifierKeys),
                typeof(PresetHotkeyControl),
                new PropertyMetadata(OnUpdateText));

        public static readonly DependencyProperty CommitCommandProperty =
            DependencyProperty.Register("CommitCommand",
                typeof(ICommand),
                typeof(PresetHotkeyControl),
                new PropertyMetadata(null));

        public static readonly DependencyProperty NextFocusControlProperty =
            DependencyProperty.Register("NextFocusControl",
                typeof(FrameworkElement),
                typeof(PresetHotkeyControl),
                new PropertyMetadata(null));

        public static readonly DependencyProperty PrevFocusControlProperty =
            DependencyProperty.Register("PrevFocusControl",
                typeof(FrameworkElement),
                typeof(PresetHotkeyControl),
                new PropertyMetadata(null));

        public static readonly DependencyProperty AltPrevFocusControlProperty =
            DependencyProperty.Register("AltPrevFocusControl",
                typeof(FrameworkElement),
                typeof(PresetHotkeyControl),
                new PropertyMetadata(null));

        /// <summary>
        /// True when focus should move forward after editing. It is cleared only by Shift+Tab, so
        /// any other key leaves navigation going forward.
        /// </summary>
        private bool _kbdNavigateNext = true;

        #endregion

        #region Constructors and Destructors

        public PresetHotkeyControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public Key HotKey
        {
            get
            {
                return (Key)GetValue(HotKeyProperty);
            }
            set
            {
                SetValue(HotKeyProperty, value);
            }
        }

        public ModifierKeys HotKeyModifiers
        {
            get
            {
                return (ModifierKeys)GetValue(HotKeyModifiersProperty);
            }
            set
            {
                SetValue(HotKeyModifiersProperty, value);
            }
        }

        public ICommand CommitCommand
        {
            get
            {
                return (ICommand)GetValue(CommitCommandProperty);
            }
            set
            {
                SetValue(CommitCommandProperty, value);
            }
        }

        public FrameworkElement NextFocusControl
        {
            get
            {
                return (FrameworkElement)GetValue(NextFocusControlProperty);
            }
            set
            {
                SetValue(NextFocusControlProperty, value);
            }
        }

        public FrameworkElement PrevFocusControl
        {
            get
            {
                return (FrameworkElement)GetValue(PrevFocusControlProperty);
            }
            set
            {
                SetValue(PrevFocusControlProperty, value);
            }
        }

        public FrameworkElement AltPrevFocusControl
        {
            get
            {
                return (FrameworkElement)GetValue(AltPrevFocusControlProperty);
            }
            set
            {
                SetValue(AltPrevFocusControlProperty, value);
            }
        }

        #endregion

        #region Methods

        private static void OnUpdateText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PresetHotkeyControl)d).UpdateText();
        }

        private void UpdateText()
        {
            HotKeyDisplayTextBlock.Text = ShortcutHelper.KeystrokeToString(HotKey, HotKeyModifiers);
            AddKeyMessageBlock.Text = HotKey == Key.None
                ? Res.HotkeyAdd
                : string.Empty;
        }

        /// <summary>
        /// Handles both key down and key up. Modifier keys and Tab return early, so a combination
        /// is committed only once a non-modifier key arrives.
        /// </summary>
        private void OnHotkeyTextBoxPreviewKey(object sender, KeyEventArgs e)
        {
            var key = ShortcutHelper.GetKey(e);

            // for now, the assumption is that users don't want to be able to use tab as a
            // hotkey. Atm there no way to commit a hotkey via tab, obviously.
            _kbdNavigateNext = true;
            if (key == Key.Tab && e?.IsDown == true)
            {
                // Only a pressed Tab with exactly Shift held reverses direction. Ctrl+Shift+Tab
                // still counts as forward.
                _kbdNavigateNext = e.KeyboardDevice != null && e.KeyboardDevice.Modifiers != ModifierKeys.Shift;
            }

            // ignore when precursor action like ctrl is held
            // tab no longer commits the hotkey
            if (ShortcutHelper.IsModifierKey(key) || key == Key.Tab)
            {
                return;
            }

            // black-list certain keys when there is no preceding modifier
            if (e.KeyboardDevice.Modifiers == ModifierKeys.None &&
                ShortcutHelper.SingleKeyBlackList.Contains(key))
            {
                // Marked handled so a blacklisted bare key is neither committed nor typed into the
                // box.
                e.Handled = true;
                return;
            }

            // handle "esc" as a signal to cancel edit and return focus
            if (key == Key.Escape)
            {
                // this is when the key goes from invalid to modified but not active, so without
                // this step, the tb is showing the invalid text
                Keyboard.ClearFocus();
                UpdateText();
                return;
            }

            // Handled so the key does not reach the text box as typed text or as navigation.
            CommitKeys(key, e.KeyboardDevice.Modifiers);
            e.Handled = true;
        }

        /// <summary>
        /// Commits Key.None to clear the shortcut, then moves focus on, since the delete button is
        /// about to collapse.
        /// </summary>
        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            CommitKeys(Key.None, ModifierKeys.None);
            DeleteHotkeyButton.Visibility = Visibility.Collapsed;
            NextFocusControl?.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Rejected or unchanged combinations only drop focus, and the lost-focus handler then
        /// restores the stored text.
        /// </summary>
        private void CommitKeys(Key key, ModifierKeys modifiers)
        {
            // Commit and potentially restore invalid text if this is a conflict
            if (CommitCommand == null || !CommitCommand.CanExecute(Tuple.Create(key, modifiers)))
            {
                Keyboard.ClearFocus();
                return;
            }

            // Only if something has changed we should execute and notify others.
            // Otherwise a popup is shown everytime a combo with same key but different modifier is pressed, if you
            // transition from (Ctrl + key) to (key) without releasing key, the event keeps on firing every modifier change,
            // and consequently popup shows up too.
            if (HotKey == key && HotKeyModifiers == modifiers)
            {
                Keyboard.ClearFocus();
                return;
            }

            // Execute writes the keys to the bound settings, which clear them again when the
            // shortcut conflicts. The comparison below relies on the values read back afterwards.
            CommitCommand.Execute(Tuple.Create(key, modifiers));
            UpdateText();

            // Props are only set if not in conflict
            var isSameKey = HotKey == key && HotKeyModifiers == modifiers;
            if (isSameKey)
            {
                HotkeyConflictPopup.IsOpen = false;
                Keyboard.ClearFocus();
            }
            else
            {
                // In a conflict the box goes back to the "press a key" state, so the user can try
                // another combination straight away.
                HotkeyConflictPopup.IsOpen = true;
                HotKeyDisplayTextBlock.Text = string.Empty;
                AddKeyMessageBlock.Text = Res.HotkeyPressAKeyText;
                DeleteHotkeyButton.Visibility = Visibility.Visible;
            }
        }

        private void HotkeyTextBox_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            HotKeyDisplayTextBlock.Text = string.Empty;
            AddKeyMessageBlock.Text = Res.HotkeyPressAKeyText;
            DeleteHotkeyButton.Visibility = Visibility.Visible;

            // Global capture hotkeys are suppressed while editing, so pressing an existing
            // shortcut records it rather than starting a capture.
            if (CaptureViewModel.Instance().CaptureController != null)
            {
                CaptureViewModel.Instance().CaptureController.SuppressHotkeys(true);
            }
        }

        private void HotkeyTextBox_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // If the left button is held down on the delete button, the edit state is kept so its
            // Click can still clear the shortcut.
            if (!DeleteHotkeyButton.IsMouseOver || Mouse.LeftButton == MouseButtonState.Released)
            {
                UpdateText();
                DeleteHotkeyButton.Visibility = Visibility.Collapsed;
            }

            // The text box the user was editing, normally has its WRAP property set true, and
            // this cause the white text 'Press a key' to go behind the focus rectangle. In this
            // block, we add a dummy text box, to steal focus, then we take it away from RootGrid,
            // effectively removed the focus rectangle
            if (CaptureViewModel.Instance().CaptureController != null)
            {
                // Must mirror the suppression set on focus, or global hotkeys would stay off after
                // editing.
                CaptureViewModel.Instance().CaptureController.SuppressHotkeys(false);
            }

            // The temporary box takes focus and is removed at once. The focus-moving code below
            // then places focus on a visible control.
            var dummyTextBox = new System.Windows.Controls.TextBox();
            RootGrid.Children.Add(dummyTextBox);
            dummyTextBox.Focus();
            RootGrid.Children.Remove(dummyTextBox);

            // Tab navigation doesn't take into account hidden and collapsed elements
            // In those cases, we want to move the focus to a visible control
            if (_kbdNavigateNext)
            {
                if (NextFocusControl?.IsVisible == true)
                {
                    NextFocusControl.Focus();
                    return;
                }
            }

            // The alternate previous control is tried before the regular one, and also when
            // forward navigation found nothing visible.
            if (AltPrevFocusControl?.IsVisible == true)
            {
                AltPrevFocusControl.Focus();
                return;
            }

            if (PrevFocusControl?.IsVisible == true)
            {
                PrevFocusControl.Focus();
            }
        }

        private void DeleteHotkeyButton_OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (HotkeyTextBox.IsFocused)
            {
                return;
            }
            DeleteHotkeyButton.Visibility = Visibility.Collapsed;
            UpdateText();
        }

        #endregion
    }
}
