// Stand-in for SnagitCommonDotNet.Utilities.UtilityMethods (the recording UI's calls): runs work on the WPF application's UI thread.
using System;
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
	public static partial class UtilityMethods
	{
		/// <summary>Like CallOnUIThread(action), but from another thread the action can be queued without waiting for it.</summary>
		public static void CallOnUIThread(Action action, bool runAsync)
		{
			var dispatcher = Application.Current?.Dispatcher;
			if (runAsync && dispatcher != null && !dispatcher.CheckAccess())
				dispatcher.BeginInvoke(action);
			else
				CallOnUIThread(action);
		}
	}
}
