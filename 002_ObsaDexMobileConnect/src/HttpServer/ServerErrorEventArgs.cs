/*
 * Carries an exception caught by the server to ServerError subscribers.
 */
using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	public class ServerErrorEventArgs : EventArgs
	{
		public ServerErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
