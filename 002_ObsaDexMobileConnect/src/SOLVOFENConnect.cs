/*
 * Puts one facade in front of a connect server. One constructor builds the HTTP server and a QR
 * provider tied to it, and the other takes injected ones. Both constructors subscribe to each
 * server event and re-raise it from this object's matching event with the same sender and
 * arguments. Start, stop, naming and image-size calls go straight to the server, and disposing
 * this object disposes the server.
 */
using System;
using System.Drawing;
using ObsaDex.MobileConnect.HttpServer;

namespace ObsaDex.MobileConnect
{
	public class SOLVOFENConnect : IDisposable
	{
		private readonly IQRCodeProvider _qrCodeProvider;
		private readonly IConnectServer _connectServer;
		/// <summary>
		/// Set once at construction and read only when StartServer calls Listen.
		/// </summary>
		private readonly int _portToListenOn;

		public event EventHandler<FileCompleteEventArgs> FileComplete;
		public event EventHandler<TransferProgressEventArgs> Progress;
		public event EventHandler<FileCanceledEventArgs> FileCanceled;
		public event EventHandler CodeScanned;
		public event EventHandler<ServerErrorEventArgs> ServerError;
		public event EventHandler<TransferStartedEventArgs> TransferStarted;
		public event EventHandler<TransferFaultedEventArgs> TransferFaulted;

		public SOLVOFENConnect(string applicationId, int portToListenOn, string friendlyName, int maxImageDimension = 0)
		{
			_portToListenOn = portToListenOn;
			_connectServer = new HttpConnectServer(applicationId, friendlyName, maxImageDimension);
			// Handed the server built on the line above, so this order of creation matters.
			_qrCodeProvider = new ConnectionQRCodeProvider(_connectServer);
			RegisterEvents();
		}

		public SOLVOFENConnect(IConnectServer connectServer, int port, IQRCodeProvider qrCodeProvider = null)
		{
			_portToListenOn = port;
			// May stay null, in which case GetQrCodeForConnection has no provider to call.
			_qrCodeProvider = qrCodeProvider;
			_connectServer = connectServer;
			RegisterEvents();
		}

		/// <summary>
		/// Called last in both constructors because it needs _connectServer already assigned; each
		/// server event gets exactly one relay.
		/// </summary>
		private void RegisterEvents()
		{
			_connectServer.FileComplete += ConnectServerOnFileComplete;
			_connectServer.Progress += ConnectServerOnProgress;
			_connectServer.FileCanceled += ConnectServerOnFileCanceled;
			_connectServer.CodeScanned += ConnectedServerOnCodeScanned;
			_connectServer.ServerError += ConnectServerOnServerError;
			_connectServer.TransferStarted += ConnectedServerOnTransferStarted;
			_connectServer.TransferFaulted += ConnectServerOnTransferFaulted;
		}

		/// <summary>
		/// Needs a non-null provider, which the first constructor always creates.
		/// </summary>
		public Image GetQrCodeForConnection(Color qrColor)
		{
			return _qrCodeProvider.GetQRImage(qrColor);
		}

		public void StartServer()
		{
			_connectServer.Listen(_portToListenOn);
		}

		public void StopServer()
		{
			_connectServer.Close();
		}

        public void SetFriendlyName(string expectedFriendlyName)
        {
            _connectServer.SetFriendlyName(expectedFriendlyName);
        }

	    public void SetMaxImageDimension(int maxDimension)
	    {
	        _connectServer.SetMaxImageDimension(maxDimension);
	    }

		protected virtual void ConnectServerOnFileComplete(object sender, FileCompleteEventArgs e)
		{
			// Copying the event to a local before the null check stops an unsubscribe between the
			// check and the call from leaving a null delegate; each relay below repeats this.
			var handler = FileComplete;
			// The server's sender is passed on, so subscribers see the server, not this wrapper,
			// as the source.
			if (handler != null) handler(sender, e);
		}

		protected virtual void ConnectServerOnProgress(object sender, TransferProgressEventArgs e)
		{
			var handler = Progress;
			if (handler != null) handler(sender, e);
		}

		protected virtual void ConnectServerOnFileCanceled(object sender, FileCanceledEventArgs e)
		{
			var handler = FileCanceled;
			if (handler != null) handler(sender, e);
		}

		protected virtual void ConnectedServerOnCodeScanned(object sender, EventArgs e)
		{
			var handler = CodeScanned;
			if (handler != null) handler(sender, e);
		}

		protected virtual void ConnectServerOnServerError(object sender, ServerErrorEventArgs e)
		{
			var handler = ServerError;
			if (handler != null) handler(sender, e);
		}

		protected virtual void ConnectedServerOnTransferStarted(object sender, TransferStartedEventArgs e)
		{
			var handler = TransferStarted;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		protected virtual void ConnectServerOnTransferFaulted(object sender, TransferFaultedEventArgs e)
		{
			var handler = TransferFaulted;
			if(handler != null) handler(sender, e);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the server only on the explicit path, when disposing is true.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
				if(_connectServer != null) _connectServer.Dispose();
		}
	}
}
