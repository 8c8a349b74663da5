/*
 * Contract for receiving file transfer callbacks, each keyed by a transfer id: progress per output
 * path, written file, cancellation, start and fault.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IFileTransferListener
	{
		void SetProgress(string outputPath, float progress, string transferId);
		void FileWrittenTo(string path, string transferId);
		void Canceled(string path, string transferId);
		void TransferHasStarted(TransferStartedEventArgs eventArgs);
		void TransferWasFaulted(TransferFaultedEventArgs eventArgs);
	}
}
