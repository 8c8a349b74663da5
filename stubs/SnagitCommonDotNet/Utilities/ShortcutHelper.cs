// Stand-in for SnagitCommonDotNet.Utilities.ShortcutHelper: reads the pressed key, tells modifiers and supported shortcuts apart, and spells a keystroke out.
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;

namespace SnagitCommonDotNet.Utilities
{
	public static partial class ShortcutHelper
	{
		/// <summary>Keys that are typing keys and so make no shortcut without a modifier.</summary>
		public static readonly HashSet<Key> SingleKeyBlackList = BuildBlackList();

		private static HashSet<Key> BuildBlackList()
		{
			var keys = new HashSet<Key> { Key.Space, Key.Return, Key.Back, Key.Tab, Key.Escape };
			for (var k = Key.A; k <= Key.Z; k++) keys.Add(k);
			for (var k = Key.D0; k <= Key.D9; k++) keys.Add(k);
			for (var k = Key.NumPad0; k <= Key.NumPad9; k++) keys.Add(k);
			return keys;
		}

		/// <summary>The key itself, also when it comes with Alt (SystemKey) or through the IME.</summary>
		public static Key GetKey(KeyEventArgs e)
		{
			if (e.Key == Key.System) return e.SystemKey;
			if (e.Key == Key.ImeProcessed) return e.ImeProcessedKey;
			return e.Key;
		}

		public static bool IsModifierKey(Key key)
		{
			switch (key)
			{
				case Key.LeftCtrl: case Key.RightCtrl:
				case Key.LeftAlt: case Key.RightAlt:
				case Key.LeftShift: case Key.RightShift:
				case Key.LWin: case Key.RWin:
					return true;
				default:
					return false;
			}
		}

		/// <summary>A real key, not a modifier; a typing key needs a modifier with it.</summary>
		public static bool SupportedShortcut(Key key, ModifierKeys modifiers)
		{
			if (key == Key.None || IsModifierKey(key))
				return false;
			return modifiers != ModifierKeys.None || !SingleKeyBlackList.Contains(key);
		}

		/// <summary>For example "Ctrl+Shift+A"; with Key.None only the modifiers, e.g. "Ctrl+".</summary>
		public static string KeystrokeToString(Key key, ModifierKeys modifiers)
		{
			var text = new StringBuilder();
			if ((modifiers & ModifierKeys.Control) != 0) text.Append("Ctrl+");
			if ((modifiers & ModifierKeys.Alt) != 0) text.Append("Alt+");
			if ((modifiers & ModifierKeys.Shift) != 0) text.Append("Shift+");
			if ((modifiers & ModifierKeys.Windows) != 0) text.Append("Win+");
			if (key >= Key.D0 && key <= Key.D9) text.Append((char)('0' + (key - Key.D0)));
			else if (key >= Key.NumPad0 && key <= Key.NumPad9) text.Append("Num ").Append((char)('0' + (key - Key.NumPad0)));
			else if (key == Key.Snapshot) text.Append("PrtScn");
			else if (key != Key.None) text.Append(key);
			return text.ToString();
		}
	}
}
