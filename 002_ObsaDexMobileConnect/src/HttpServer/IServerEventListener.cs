/*
 * Callbacks for a user scanning the code and for server exceptions.
 */
using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IServerEventListener
	{
		void UserScannedCode();
		void ServerException(Exception exception);
	}
}
