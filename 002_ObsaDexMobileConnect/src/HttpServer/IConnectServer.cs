/*
 * Contract for a disposable server that listens on a port, closes, reports its connection data as
 * a string, takes a friendly name and a maximum image dimension, and raises events for file
 * completion, progress, cancellation, code scans, errors, transfer start and transfer faults.
 */
using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IConnectServer : IDisposable
	{
		void Listen(int port);
		void Close();

		string GetConnectionData();

        void SetFriendlyName(string friendlyName);

	    void SetMaxImageDimension(int maxDimension);

		event EventHandler<FileCompleteEventArgs> FileComplete;
		event EventHandler<TransferProgressEventArgs> Progress;
		event EventHandler<FileCanceledEventArgs> FileCanceled;
		event EventHandler CodeScanned;
		event EventHandler<ServerErrorEventArgs> ServerError;
		event EventHandler<TransferStartedEventArgs> TransferStarted;
		event EventHandler<TransferFaultedEventArgs> TransferFaulted;
	}
}
