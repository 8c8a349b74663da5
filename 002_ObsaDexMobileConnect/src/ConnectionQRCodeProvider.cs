using System.Drawing;
using ObsaDex.MobileConnect.HttpServer;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Encodes the server's connection data, read anew on each call.
	/// </summary>
	public class ConnectionQRCodeProvider : IQRCodeProvider
	{
		private readonly IConnectServer _connectServer;
		private readonly IQRCodeCreator _qrCodeCreator;

		public ConnectionQRCodeProvider(IConnectServer connectServer)
		{
			_connectServer = connectServer;
			_qrCodeCreator = new QRCodeCreator();
		}

		public Image GetQRImage(Color expectedColor)
		{
			return _qrCodeCreator.GetQRImage(_connectServer.GetConnectionData(), expectedColor);
		}
	}
}
