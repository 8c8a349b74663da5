using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using ObsaDex.MobileConnect.HttpServer;

namespace ObsaDex.MobileConnect.Example
{
	/// <summary>
	/// A caller of SOLVOFENConnect: starts the server on the port given on the command line, saves
	/// the QR code as connect-qr.png, and prints each event until Ctrl+C.
	/// </summary>
	internal static class Program
	{
		private const string ApplicationId = "Example";

		private static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port))
			{
				Console.WriteLine("usage: ObsaDex.MobileConnect.Example.exe PORT");
				return 1;
			}

			var server = new HttpConnectServer(ApplicationId, Environment.MachineName, 1920);
			using (var connect = new SOLVOFENConnect(server, port, new ConnectionQRCodeProvider(server)))
			{
				connect.CodeScanned += (s, e) => Console.WriteLine("scanned");
				connect.TransferStarted += (s, e) => Console.WriteLine("started " + e.TransferId + " " + e.FileName);
				connect.Progress += (s, e) => Console.WriteLine("progress " + e.TransferId + " " + e.Progress.ToString("0") + "%");
				connect.FileComplete += (s, e) => Console.WriteLine("complete " + e.TransferId + " " + e.FilePath);
				connect.FileCanceled += (s, e) => Console.WriteLine("canceled " + e.TransferId + " " + e.FilePath);
				connect.TransferFaulted += (s, e) => Console.WriteLine("faulted " + e.TransferId + " " + e.FileName + ": " + e.Exception.Message);
				connect.ServerError += (s, e) => Console.WriteLine("error " + e.Exception.Message);
				connect.StartServer();

				using (var qrCode = connect.GetQrCodeForConnection(Color.Black))
					qrCode.Save("connect-qr.png", ImageFormat.Png);
				Console.WriteLine("QR code saved to " + Path.GetFullPath("connect-qr.png"));
				Console.WriteLine("connection data (as a phone reads it from the QR code): " + server.GetConnectionData());
				Console.WriteLine("application id (signature key): " + ApplicationId);
				Console.WriteLine("listening on port " + port + "; Ctrl+C stops");

				var stopped = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) =>
				{
					e.Cancel = true;
					stopped.Set();
				};
				stopped.WaitOne();
				connect.StopServer();
			}
			return 0;
		}
	}
}
