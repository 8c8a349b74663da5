// Stand-in for the capture engine's IHotkeyController: keeps the hotkey of each id; a key combination goes to the id that saved it last.
using System.Collections.Generic;
using System.Linq;
using CaptureDotNet;

namespace CaptureEngine
{
	public class HotkeyController : IHotkeyController
	{
		private readonly Dictionary<string, (int VirtualKey, int Modifiers)> _hotkeys = new Dictionary<string, (int, int)>();

		public bool SaveHotkey(int virtualKey, int modifiers, string id)
		{
			if (virtualKey == 0)
			{
				_hotkeys.Remove(id);
				return true;
			}
			foreach (var holder in _hotkeys.Where(h => h.Key != id && h.Value == (virtualKey, modifiers)).Select(h => h.Key).ToList())
				_hotkeys.Remove(holder);
			_hotkeys[id] = (virtualKey, modifiers);
			return true;
		}
	}
}
