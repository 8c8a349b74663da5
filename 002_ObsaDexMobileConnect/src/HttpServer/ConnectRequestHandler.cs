using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Answers the phone's requests. Each request carries the id from the QR code in its query
	/// string; an unknown id is refused with 403.
	/// GET /info returns this server's description as JSON.
	/// POST /upload?name=FILE&amp;timestamp=UNIXSECONDS&amp;signature=HEX sends one file as the body.
	/// </summary>
	internal class ConnectRequestHandler
	{
		private const int BufferSize = 81920;
		private static readonly HashSet<string> ScalableImages = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

		private readonly string _folder;
		private readonly IFileSystem _fileSystem;
		private readonly IFileWhitelist _fileWhitelist;
		private readonly ICallSignature _callSignature;
		private readonly IIdentifierProvider _identifierProvider;
		private readonly IIdentifierRepository _identifierRepository;
		private readonly IServerInfoProvider _serverInfoProvider;
		private readonly IVersionProvider _versionProvider;
		private readonly ILoggingAgent _loggingAgent;
		private readonly IServerEventListener _serverEventListener;
		private readonly IFileTransferListener _fileTransferListener;
		private readonly HashSet<string> _scannedIds = new HashSet<string>();

		public ConnectRequestHandler(string folder, IFileSystem fileSystem, IFileWhitelist fileWhitelist, ICallSignature callSignature,
			IIdentifierProvider identifierProvider, IIdentifierRepository identifierRepository, IServerInfoProvider serverInfoProvider,
			IVersionProvider versionProvider, ILoggingAgent loggingAgent, IServerEventListener serverEventListener,
			IFileTransferListener fileTransferListener)
		{
			_folder = folder;
			_fileSystem = fileSystem;
			_fileWhitelist = fileWhitelist;
			_callSignature = callSignature;
			_identifierProvider = identifierProvider;
			_identifierRepository = identifierRepository;
			_serverInfoProvider = serverInfoProvider;
			_versionProvider = versionProvider;
			_loggingAgent = loggingAgent;
			_serverEventListener = serverEventListener;
			_fileTransferListener = fileTransferListener;
		}

		public void Handle(HttpListenerContext context)
		{
			var request = context.Request;
			var response = context.Response;
			try
			{
				_loggingAgent.Log(request.HttpMethod + " " + request.Url.AbsolutePath + " from " + request.RemoteEndPoint);
				var id = request.QueryString["id"];
				if (!_identifierRepository.Verify(id))
				{
					Respond(response, HttpStatusCode.Forbidden, "unknown id");
					return;
				}
				bool firstRequest;
				lock (_scannedIds) firstRequest = _scannedIds.Add(id);
				if (firstRequest) _serverEventListener.UserScannedCode();

				if (request.Url.AbsolutePath == "/info") Respond(response, HttpStatusCode.OK, GetInfo());
				else if (request.Url.AbsolutePath == "/upload" && request.HttpMethod == "POST") Receive(request, response);
				else Respond(response, HttpStatusCode.NotFound, "not found");
			}
			catch (Exception exception)
			{
				response.Abort();
				_serverEventListener.ServerException(exception);
			}
		}

		private string GetInfo()
		{
			return new JObject
			{
				["friendlyName"] = _serverInfoProvider.FriendlyName,
				["hostName"] = _serverInfoProvider.GetHostName(),
				["platform"] = _serverInfoProvider.GetPlatform(),
				["serviceId"] = _serverInfoProvider.GetServiceId(),
				["supportedApplications"] = new JArray(_serverInfoProvider.GetSupportedApplications()),
				["applicationId"] = _serverInfoProvider.GetApplicationId(),
				["maxImageDimension"] = _serverInfoProvider.MaxImageDimension,
				["version"] = _versionProvider.GetCurrent(),
				["minimumVersion"] = _versionProvider.GetMinimum()
			}.ToString(Formatting.None);
		}

		private void Receive(HttpListenerRequest request, HttpListenerResponse response)
		{
			var fileName = request.QueryString["name"];
			if (!_fileWhitelist.IsValid(fileName))
			{
				Respond(response, HttpStatusCode.UnsupportedMediaType, "file not accepted");
				return;
			}
			if (!_callSignature.IsValid(request.QueryString["signature"], request.QueryString["timestamp"]))
			{
				Respond(response, HttpStatusCode.Forbidden, "bad signature");
				return;
			}

			var transferId = _identifierProvider.GetId();
			var path = GetFreePath(fileName);
			_fileTransferListener.TransferHasStarted(new TransferStartedEventArgs(transferId, fileName));
			try
			{
				long total = request.ContentLength64, received = 0;
				int read;
				using (var file = new FileStream(path, FileMode.CreateNew))
				{
					var buffer = new byte[BufferSize];
					while ((read = Read(request.InputStream, buffer)) > 0)
					{
						file.Write(buffer, 0, read);
						received += read;
						if (total > 0) _fileTransferListener.SetProgress(path, received * 100f / total, transferId);
					}
				}
				if (read < 0 || received < total)
				{
					_fileSystem.DeleteFile(path);
					_fileTransferListener.Canceled(path, transferId);
					response.Abort();
					return;
				}
				ScaleDown(path);
			}
			catch (Exception exception)
			{
				if (_fileSystem.FileExists(path)) _fileSystem.DeleteFile(path);
				_fileTransferListener.TransferWasFaulted(new TransferFaultedEventArgs(transferId, fileName, exception));
				Respond(response, HttpStatusCode.InternalServerError, "transfer failed");
				return;
			}
			_fileTransferListener.FileWrittenTo(path, transferId);
			Respond(response, HttpStatusCode.OK, transferId);
		}

		/// <summary>
		/// Returns -1 where the connection broke off.
		/// </summary>
		private static int Read(Stream stream, byte[] buffer)
		{
			try
			{
				return stream.Read(buffer, 0, buffer.Length);
			}
			catch (IOException)
			{
				return -1;
			}
			catch (HttpListenerException)
			{
				return -1;
			}
		}

		private string GetFreePath(string fileName)
		{
			if (!_fileSystem.DirectoryExists(_folder)) _fileSystem.CreateDirectory(_folder);
			var path = Path.Combine(_folder, fileName);
			for (var i = 1; _fileSystem.FileExists(path); i++)
				path = Path.Combine(_folder, Path.GetFileNameWithoutExtension(fileName) + " (" + i + ")" + Path.GetExtension(fileName));
			return path;
		}

		private void ScaleDown(string path)
		{
			var maxDimension = _serverInfoProvider.MaxImageDimension;
			if (maxDimension <= 0 || !ScalableImages.Contains(Path.GetExtension(path))) return;
			Image scaled;
			System.Drawing.Imaging.ImageFormat format;
			using (var stream = File.OpenRead(path))
			using (var image = Image.FromStream(stream))
			{
				var edge = Math.Max(image.Width, image.Height);
				if (edge <= maxDimension) return;
				format = image.RawFormat;
				scaled = new Bitmap(image, Math.Max(1, image.Width * maxDimension / edge), Math.Max(1, image.Height * maxDimension / edge));
			}
			using (scaled) scaled.Save(path, format);
		}

		private static void Respond(HttpListenerResponse response, HttpStatusCode statusCode, string text)
		{
			var bytes = Encoding.UTF8.GetBytes(text);
			response.StatusCode = (int)statusCode;
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}
	}
}
