// Stand-in for ObsaDex.Win32.User32 (the tutorial page's call): P/Invoke into user32.dll, and the virtual screen's origin.
using System.Runtime.InteropServices;
using System.Windows;

namespace ObsaDex.Win32
{
	public static partial class User32
	{
		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(SystemMetric smIndex);
	}

	public enum SystemMetric
	{
		SM_CMONITORS = 80
	}

	/// <summary>The virtual screen (all monitors) in WPF points.</summary>
	public static class VirtualScreen
	{
		public static double Left => SystemParameters.VirtualScreenLeft;
		public static double Top => SystemParameters.VirtualScreenTop;
	}
}
