using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// The phone stopped sending in mid-file; the partial file at FilePath has been removed.
	/// </summary>
	public class FileCanceledEventArgs : EventArgs
	{
		public FileCanceledEventArgs(string filePath, string transferId)
		{
			FilePath = filePath;
			TransferId = transferId;
		}

		public string FilePath { get; private set; }
		public string TransferId { get; private set; }
	}
}
