using System;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Runs each action on its own background thread, as the server's accept loop and requests
	/// block while they wait for the network.
	/// </summary>
	public class BackgroundTaskFactory : ITaskFactory
	{
		public Task StartNew(Action action)
		{
			return Task.Factory.StartNew(action, TaskCreationOptions.LongRunning);
		}
	}
}
