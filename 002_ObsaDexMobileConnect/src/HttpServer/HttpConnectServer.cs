using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// HTTP server on all of this computer's addresses that a phone reaches after scanning the
	/// connection QR code. Received files go to the folder ObsaDex.MobileConnect in the temp
	/// folder, beside the request log.
	/// </summary>
	public class HttpConnectServer : IConnectServer, IServerEventListener, IFileTransferListener
	{
		private readonly IServerInfoProvider _serverInfoProvider;
		private readonly IIdentifierProvider _identifierProvider;
		private readonly IIdentifierRepository _identifierRepository;
		private readonly ILoggingAgent _loggingAgent;
		private readonly ITaskFactory _taskFactory;
		private readonly ConnectRequestHandler _requestHandler;
		private readonly List<Task> _tasks = new List<Task>();
		private HttpListener _listener;
		private CancellationTokenSource _closing;
		private int _port;
		private string _connectionId;

		public event EventHandler<FileCompleteEventArgs> FileComplete;
		public event EventHandler<TransferProgressEventArgs> Progress;
		public event EventHandler<FileCanceledEventArgs> FileCanceled;
		public event EventHandler CodeScanned;
		public event EventHandler<ServerErrorEventArgs> ServerError;
		public event EventHandler<TransferStartedEventArgs> TransferStarted;
		public event EventHandler<TransferFaultedEventArgs> TransferFaulted;

		public HttpConnectServer(string applicationId, string friendlyName, int maxImageDimension)
		{
			var folder = Path.Combine(Path.GetTempPath(), "ObsaDex.MobileConnect");
			var fileSystem = new FileSystem();
			_serverInfoProvider = new ServerInfoProvider(applicationId, friendlyName, maxImageDimension, new ServiceIdProvider());
			_identifierProvider = new IdentifierProvider();
			_identifierRepository = new IdentifierRepository();
			_loggingAgent = new LoggingAgent(new RequestLogWriter(fileSystem, Path.Combine(folder, "requests.log")));
			_taskFactory = new BackgroundTaskFactory();
			_requestHandler = new ConnectRequestHandler(folder, fileSystem, new FileWhitelist(), new CallSignature(applicationId),
				_identifierProvider, _identifierRepository, _serverInfoProvider, new VersionProvider(), _loggingAgent, this, this);
		}

		/// <summary>
		/// Each start issues a new connection id; the ids of earlier starts are no longer accepted.
		/// </summary>
		public void Listen(int port)
		{
			_port = port;
			_connectionId = _identifierProvider.GetId();
			_identifierRepository.Add(_connectionId);
			var listener = new HttpListener();
			// All of this computer's addresses, as a phone reaches it over the network; the setting
			// MobileConnectListenHost narrows that to one address (127.0.0.1 for a run on this machine only).
			var host = Environment.GetEnvironmentVariable("MobileConnectListenHost");
			listener.Prefixes.Add("http://" + (string.IsNullOrEmpty(host) ? "+" : host) + ":" + port + "/");
			listener.Start();
			_listener = listener;
			_closing = new CancellationTokenSource();
			_loggingAgent.Start();
			var closing = _closing.Token;
			Run(() => Accept(listener, closing));
		}

		/// <summary>
		/// Runs until Close cancels closing. Mono's HttpListener still reports IsListening after Close,
		/// and a GetContext that begins while it closes is never woken, so the wait ends on the token.
		/// </summary>
		private void Accept(HttpListener listener, CancellationToken closing)
		{
			while (!closing.IsCancellationRequested)
			{
				HttpListenerContext context;
				try
				{
					var next = listener.GetContextAsync();
					Task.WaitAny(new Task[] { next }, closing);
					context = next.GetAwaiter().GetResult();
				}
				catch (Exception exception)
				{
					if (!closing.IsCancellationRequested) ((IServerEventListener)this).ServerException(exception);
					continue;
				}
				Run(() => _requestHandler.Handle(context));
			}
		}

		private void Run(Action action)
		{
			var task = _taskFactory.StartNew(action);
			lock (_tasks)
			{
				_tasks.RemoveAll(t => t.IsCompleted);
				_tasks.Add(task);
			}
		}

		/// <summary>
		/// Returns once the accept loop and the requests in progress, whose connections the listener
		/// cuts, have ended; called from one of them, it does not wait for that one.
		/// </summary>
		public void Close()
		{
			if (_listener == null) return;
			_closing.Cancel();
			_listener.Close();
			_listener = null;
			Task[] running;
			do
			{
				lock (_tasks) running = _tasks.Where(t => !t.IsCompleted && t.Id != Task.CurrentId).ToArray();
				foreach (var task in running) Task.WaitAny(task);
			} while (running.Length > 0);
			_loggingAgent.Stop();
			_identifierRepository.ClearAll();
		}

		/// <summary>
		/// JSON with the address and port of this server and the id that its requests must carry.
		/// </summary>
		public string GetConnectionData()
		{
			return new JObject
			{
				["address"] = GetLocalAddress(),
				["port"] = _port,
				["id"] = _connectionId
			}.ToString(Formatting.None);
		}

		/// <summary>
		/// The first IPv4 address of a working network card other than loopback, as a phone on the
		/// same network reaches this computer by it; loopback where there is none.
		/// </summary>
		private static string GetLocalAddress()
		{
			var address = NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				.SelectMany(n => n.GetIPProperties().UnicastAddresses)
				.Select(a => a.Address)
				.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
			return (address ?? IPAddress.Loopback).ToString();
		}

		public void SetFriendlyName(string friendlyName)
		{
			_serverInfoProvider.FriendlyName = friendlyName;
		}

		public void SetMaxImageDimension(int maxDimension)
		{
			_serverInfoProvider.MaxImageDimension = maxDimension;
		}

		void IServerEventListener.UserScannedCode()
		{
			CodeScanned?.Invoke(this, EventArgs.Empty);
		}

		void IServerEventListener.ServerException(Exception exception)
		{
			ServerError?.Invoke(this, new ServerErrorEventArgs(exception));
		}

		void IFileTransferListener.SetProgress(string outputPath, float progress, string transferId)
		{
			Progress?.Invoke(this, new TransferProgressEventArgs(outputPath, progress, transferId));
		}

		void IFileTransferListener.FileWrittenTo(string path, string transferId)
		{
			FileComplete?.Invoke(this, new FileCompleteEventArgs(path, transferId));
		}

		void IFileTransferListener.Canceled(string path, string transferId)
		{
			FileCanceled?.Invoke(this, new FileCanceledEventArgs(path, transferId));
		}

		void IFileTransferListener.TransferHasStarted(TransferStartedEventArgs eventArgs)
		{
			TransferStarted?.Invoke(this, eventArgs);
		}

		void IFileTransferListener.TransferWasFaulted(TransferFaultedEventArgs eventArgs)
		{
			TransferFaulted?.Invoke(this, eventArgs);
		}

		public void Dispose()
		{
			Close();
			_loggingAgent.Dispose();
		}
	}
}
