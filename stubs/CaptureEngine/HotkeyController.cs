// Stand-in for the capture engine's IHotkeyController: keeps the hotkey of each id; a key combination goes to the id that saved it last.
using System.Collections.Generic;
using System.Linq;
using CaptureDotNet;

namespace CaptureEngine
{
	public class HotkeyController : IHotkeyController
	{
		public Dictionary<string, (int VirtualKey, int Modifiers)> Hotkeys { get; } = new Dictionary<string, (int, int)>();

		public bool SaveHotkey(int virtualKey, int modifiers, string id)
		{
			if (virtualKey == 0)
			{
				Hotkeys.Remove(id);
				return true;
			}
			foreach (var holder in Hotkeys.Where(h => h.Key != id && h.Value == (virtualKey, modifiers)).Select(h => h.Key).ToList())
				Hotkeys.Remove(holder);
			Hotkeys[id] = (virtualKey, modifiers);
			return true;
		}
	}
}
