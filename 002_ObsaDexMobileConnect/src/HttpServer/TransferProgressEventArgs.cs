using System;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Progress is the percentage (0 to 100) of the file written so far to FilePath.
	/// </summary>
	public class TransferProgressEventArgs : EventArgs
	{
		public TransferProgressEventArgs(string filePath, float progress, string transferId)
		{
			FilePath = filePath;
			Progress = progress;
			TransferId = transferId;
		}

		public string FilePath { get; private set; }
		public float Progress { get; private set; }
		public string TransferId { get; private set; }
	}
}
