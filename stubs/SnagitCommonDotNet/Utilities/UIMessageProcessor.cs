// Stand-in for SnagitCommonDotNet.Utilities.UIMessageProcessor: pumps the WPF dispatcher's queued messages on the UI thread.
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities
{
	public static class UIMessageProcessor
	{
		/// <summary>Runs every dispatcher operation queued at background priority or above, then returns.</summary>
		public static void DoEvents()
		{
			var frame = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
			Dispatcher.PushFrame(frame);
		}

		/// <summary>Keeps pumping messages for the given number of milliseconds.</summary>
		public static void ProcessUIMessages(int milliseconds)
		{
			var watch = Stopwatch.StartNew();
			do
			{
				DoEvents();
			} while (watch.ElapsedMilliseconds < milliseconds);
		}
	}
}
