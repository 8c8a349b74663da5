// Stand-in for the capture engine's IHotkeyController: keeps the hotkey of each id and refuses a key combination that another id holds.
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
			if (Hotkeys.Any(h => h.Key != id && h.Value == (virtualKey, modifiers)))
				return false;
			Hotkeys[id] = (virtualKey, modifiers);
			return true;
		}
	}
}
