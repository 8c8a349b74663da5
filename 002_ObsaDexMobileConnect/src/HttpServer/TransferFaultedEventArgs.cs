using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// A transfer failed on this computer's side; nothing of the file is kept.
	/// </summary>
	public class TransferFaultedEventArgs : EventArgs
	{
		public TransferFaultedEventArgs(string transferId, string fileName, Exception exception)
		{
			TransferId = transferId;
			FileName = fileName;
			Exception = exception;
		}

		public string TransferId { get; private set; }
		public string FileName { get; private set; }
		public Exception Exception { get; private set; }
	}
}
