/*
 * Disposable logger that is started, stopped and given strings to log.
 */
using System;

namespace ObsaDex.MobileConnect
{
	public interface ILoggingAgent : IDisposable
	{
		void Start();

		void Stop();

		void Log(string data);
	}
}
