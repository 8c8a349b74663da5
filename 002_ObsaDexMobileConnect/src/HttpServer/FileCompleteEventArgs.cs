using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// A received file has been written in full to FilePath.
	/// </summary>
	public class FileCompleteEventArgs : EventArgs
	{
		public FileCompleteEventArgs(string filePath, string transferId)
		{
			FilePath = filePath;
			TransferId = transferId;
		}

		public string FilePath { get; private set; }
		public string TransferId { get; private set; }
	}
}
