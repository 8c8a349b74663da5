// Stand-in for WPFCommonControls.ExtensionMethods' Window extensions (the capture window's call): restore and activate.
using System.Windows;

namespace WPFCommonControls.ExtensionMethods
{
	public static partial class WindowExtensions
	{
		/// <summary>Restores a minimized window, then brings it to the front and activates it.</summary>
		public static void RestoreAndActivate(this Window window)
		{
			if (window.WindowState == WindowState.Minimized)
				window.WindowState = WindowState.Normal;
			window.Activate();
		}
	}
}
