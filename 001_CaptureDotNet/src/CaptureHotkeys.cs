/*
 * Sends hotkeys to the injected controller and keeps caller-visible values in line with whether it
 * accepted them. A hotkey stored on a settings object is converted from a WPF Key to a virtual-key
 * code and saved under that settings' Id. A rejected save resets the key and modifiers to None.
 * The global hotkey is saved with an empty id. UpdateGlobalHotkey turns virtual-key and modifier
 * integers back into the GlobalHotKey properties.
 */
using System;
using System.Windows.Input;
using CaptureDotNet.CaptureWindow;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet
{
    public class CaptureHotkeys : ViewModelBase, IHotkey, IInteropHotkeyUpdater
    {
        #region Fields

        /// <summary>
        /// Every save goes through this controller, and its bool result decides whether the
        /// requested keys are kept.
        /// </summary>
        private readonly IHotkeyController _controller;
        private Key _globalHotKey;
        private ModifierKeys _globalHotKeyModifiers;
        #endregion Fields

        #region Construction

        public CaptureHotkeys(IHotkeyController controller) =>
            _controller = controller;

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Clears the hotkeys.
        /// </summary>
        /// <param name="settings">The data model to clear the hotkey from.</param>
        public void ClearHotkey(CaptureSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            settings.HotKey = Key.None;
            settings.HotKeyModifiers = ModifierKeys.None;
            // The cleared values go through the same save path, and the result is discarded.
            CommitHotkey(settings);
        }

        /// <summary>
        /// Sets the hotkeys.
        /// </summary>
        public bool CommitHotkey(CaptureSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            var key = KeyInterop.VirtualKeyFromKey(settings.HotKey);
            // Modifier flags are passed as their integer bits; for example, Control|Shift gives
            // 2|4 = 6.
            var modifiers = (Int32)settings.HotKeyModifiers;

            // if setting the hotkey doesn't work, don't set it
            if (!_controller.SaveHotkey(key, modifiers, settings.Id))
            {
                settings.HotKey = Key.None;
                settings.HotKeyModifiers = ModifierKeys.None;

                return false;
            }
            return true;
        }

        public bool SetGlobalHotkey(Key key, ModifierKeys modifierKeys)
        {
            var virtualKey = KeyInterop.VirtualKeyFromKey(key);
            // An empty id keeps this global hotkey apart from the hotkeys saved under settings.Id.
            if (!_controller.SaveHotkey(virtualKey, (Int32) modifierKeys, String.Empty))
            {
                // Only failure changes the properties here; success leaves them as they were.
                GlobalHotKey = Key.None;
                GlobalHotKeyModifiers = ModifierKeys.None;
                return false;
            }

            return true;
        }

        public void UpdateGlobalHotkey(Int32 key, Int32 modifier)
        {
            // Reverses the save-time conversion, from a virtual-key code to a Key and from an
            // integer to modifier flags.
            GlobalHotKey = KeyInterop.KeyFromVirtualKey(key);
            GlobalHotKeyModifiers = (ModifierKeys)modifier;
        }

        public Key GlobalHotKey
        {
            get { return _globalHotKey; }
            private set { SetProperty(ref _globalHotKey, value); }
        }

        public ModifierKeys GlobalHotKeyModifiers
        {
            get { return _globalHotKeyModifiers; }
            private set { SetProperty(ref _globalHotKeyModifiers, value); }
        }

        #endregion Public Methods
    }
}
