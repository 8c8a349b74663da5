// Stand-in for ObsaDex.Win32.ScreenHelper (the protocol capture window's calls): a screen by its index in Screen.AllScreens.
using System;
using System.Windows.Forms;

namespace ObsaDex.Win32
{
	public static partial class ScreenHelper
	{
		/// <summary>Thrown when an index names no screen of the desktop.</summary>
		public class OutOfDesktopBoundsException : Exception
		{
			public OutOfDesktopBoundsException(uint index) : base($"No screen with index {index}.") { }
		}

		public static Screen DesktopScreenFromIndex(uint index)
		{
			var screens = Screen.AllScreens;
			if (index >= screens.Length)
				throw new OutOfDesktopBoundsException(index);
			return screens[index];
		}
	}
}
