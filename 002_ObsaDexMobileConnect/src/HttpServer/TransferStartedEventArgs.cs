using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// A phone has begun sending the file FileName.
	/// </summary>
	public class TransferStartedEventArgs : EventArgs
	{
		public TransferStartedEventArgs(string transferId, string fileName)
		{
			TransferId = transferId;
			FileName = fileName;
		}

		public string TransferId { get; private set; }
		public string FileName { get; private set; }
	}
}
