using System;
using System.Threading.Tasks;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Runs an action and returns its task, allowing tests to substitute synchronous execution.
	/// </summary>
	public interface ITaskFactory
	{
		Task StartNew(Action action);
	}
}
