// Stand-in for SnagitCommonDotNet.Utilities.UtilityMethods (the capture calls): runs work on the WPF application's UI thread.
using System;
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
	public static partial class UtilityMethods
	{
		/// <summary>Runs the action at once on the UI thread, or synchronously through its dispatcher from any other thread; with no application it runs on the caller's thread.</summary>
		public static void CallOnUIThread(Action action)
		{
			var dispatcher = Application.Current?.Dispatcher;
			if (dispatcher == null || dispatcher.CheckAccess())
				action();
			else
				dispatcher.Invoke(action);
		}
	}
}
