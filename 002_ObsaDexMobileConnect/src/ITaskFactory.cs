using System;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Runs an action, allowing tests to substitute synchronous execution.
	/// </summary>
	public interface ITaskFactory
	{
		void StartNew(Action action);
	}
}
