namespace CaptureDotNet.Converters
{
    using System;
    using System.Windows.Data;
    using System.Windows.Input;

    using SnagitCommonDotNet.Utilities;

    /// <summary>
    /// This picks the hotkey text to show from the assigned hotkey, the pending hotkey and the
    /// current state.
    /// </summary>
    public class HotKeyDisplayConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Five values are expected in order: key, modifiers, pending key, pending modifiers
            // and state. Fewer values show blank text.
            if(values.Length < 5)
                return string.Empty;

            string hotKeyHintValue = CaptureDotNetRes.OneClick.AddHotkeyHint;
            Key key = (values[0] is Key ? (Key)values[0] : Key.None);
            ModifierKeys modifiers = (values[1] is ModifierKeys ? (ModifierKeys)values[1] : ModifierKeys.None);
            // A boxed nullable is either null or a Key, so a missing value stays null.
            Key? pendingKey = (values[2] is Key? (Key?)values[2] : null);
            ModifierKeys pendingModifiers = (values[3] is ModifierKeys ? (ModifierKeys)values[3] : ModifierKeys.None);
            // Missing values default so a partial binding still renders as Dormant.
            HotKeyStateEnum state = (values[4] is HotKeyStateEnum ? (HotKeyStateEnum)values[4] : HotKeyStateEnum.Dormant);

            switch(state)
            {

                case HotKeyStateEnum.Dormant:
                    // With no hotkey assigned, the localized hint is shown instead of an empty
                    // string.
                    return key == Key.None && modifiers == ModifierKeys.None ? hotKeyHintValue : ShortcutHelper.KeystrokeToString(key, modifiers);

                case HotKeyStateEnum.Canceling:
                    return string.Empty;

                case HotKeyStateEnum.Pending:
                    // NOTE: setting a hotkey.
                    // This is the operation cue to indicate to the user a hotkey is CURRENTLY assigned in the textbox control.
                    // NOTE: prequisties for displaying a hotkey being added.
                    // 1. Either a key is set and pending modifiers are not set, or
                    // 2. A key is not set and pendingModifiers are set.
                    if(pendingKey.HasValue && (pendingKey == Key.None && pendingModifiers == ModifierKeys.None))
                        return hotKeyHintValue;

                    // A null pending key falls back to the assigned hotkey.
                    return pendingKey.HasValue ? ShortcutHelper.KeystrokeToString((Key)pendingKey, pendingModifiers) : ShortcutHelper.KeystrokeToString(key, modifiers);

                default:
                    // Waiting, WaitAnother and the other states show the assigned hotkey.
                    return ShortcutHelper.KeystrokeToString(key, modifiers);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("Check to see if your bindings are defaulting to TwoWay");
        }

        #endregion
    }
}
