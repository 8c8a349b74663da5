// Stand-in for ObsaDex.Win32.ScreenHelper (the one-click panel's call): screen lookups over System.Windows.Forms.Screen.
using System;
using System.Windows.Forms;

namespace ObsaDex.Win32
{
	public static partial class ScreenHelper
	{
		/// <summary>The index of the screen in Screen.AllScreens; 0 when it is not among them.</summary>
		public static uint GetScreenIndexFromScreen(Screen screen)
		{
			int index = Array.IndexOf(Screen.AllScreens, screen);
			return index < 0 ? 0u : (uint)index;
		}
	}
}
