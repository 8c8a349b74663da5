/*
 * Runs SOLVOFENConnect as a real HTTP server on the loopback address and drives it as a phone
 * would. The test decodes the QR code for the session id, queries /info, and POSTs files to
 * /upload. Each upload carries an HMAC-SHA256 signature over a Unix timestamp, keyed by the
 * application id. Every server event is added as a string to a blocking queue, so tests can check
 * the order and content of events that arrive on other threads. Each test gets a new server on a
 * fresh port, stopped in Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ObsaDex.MobileConnect;
using Xunit;

namespace ObsaDex.MobileConnect.Tests
{
	/// <summary>
	/// Each test starts SOLVOFENConnect on 127.0.0.1 at a free port and plays the phone: it reads
	/// the QR code, then sends plain HTTP requests.
	/// </summary>
	public class ConnectServerTests : IDisposable
	{
		/// <summary>
		/// Also the HMAC key that produces valid signatures.
		/// </summary>
		private const string AppId = "TestApp";
		private readonly int _port;
		private readonly SOLVOFENConnect _connect;
		private readonly HttpClient _http = new HttpClient();
		/// <summary>
		/// Filled by the server's event handlers; BlockingCollection lets the test thread wait for
		/// them.
		/// </summary>
		private readonly BlockingCollection<string> _events = new BlockingCollection<string>();
		/// <summary>
		/// The session id read from the QR code, which info and upload requests carry.
		/// </summary>
		private readonly string _id;

		public ConnectServerTests()
		{
			// Binding to port 0 lets the OS pick a free port; the probe stops right away so the
			// server can bind that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			_port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			// Set before the server is created and started.
			Environment.SetEnvironmentVariable("MobileConnectListenHost", "127.0.0.1");
			_connect = new SOLVOFENConnect(AppId, _port, "Test PC");
			_connect.CodeScanned += (s, e) => _events.Add("scanned");
			_connect.TransferStarted += (s, e) => _events.Add("started " + e.FileName);
			_connect.Progress += (s, e) => _events.Add("progress " + e.Progress);
			_connect.FileComplete += (s, e) => _events.Add("complete " + e.FilePath);
			_connect.FileCanceled += (s, e) => _events.Add("canceled " + e.FilePath);
			_connect.TransferFaulted += (s, e) => _events.Add("faulted " + e.Exception);
			_connect.ServerError += (s, e) => _events.Add("error " + e.Exception);
			_connect.StartServer();

			// Read after StartServer, as a phone would scan the code of the running server.
			_id = (string)ScanQrCode()["id"];
		}

		public void Dispose()
		{
			_connect.StopServer();
			_connect.Dispose();
			_http.Dispose();
		}

		/// <summary>
		/// The image comes from the generator, not a camera: PureBarcode reads its module grid instead
		/// of searching for finder patterns, which the data modules now and then imitate.
		/// </summary>
		private JObject ScanQrCode()
		{
			// PureBarcode is set on the reader; the decoded text is parsed as JSON with id, port
			// and address fields.
			using (var image = (Bitmap)_connect.GetQrCodeForConnection(Color.DarkBlue))
				return JObject.Parse(new ZXing.BarcodeReader { Options = { PureBarcode = true } }.Decode(image).Text);
		}

		private string Url(string pathAndQuery)
		{
			return "http://127.0.0.1:" + _port + pathAndQuery;
		}

		/// <summary>
		/// Lowercase hex of the HMAC of the timestamp string, with the hyphens from BitConverter
		/// removed.
		/// </summary>
		private static string Sign(string timestamp, string key = AppId)
		{
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
				return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(timestamp))).Replace("-", "").ToLowerInvariant();
		}

		private string UploadQuery(string name, string key = AppId, string id = null)
		{
			// The current Unix time in seconds, signed fresh for each request.
			var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			// The name is escaped so names such as ../photo.jpg reach the server intact.
			return "/upload?id=" + (id ?? _id) + "&name=" + Uri.EscapeDataString(name) + "&timestamp=" + timestamp + "&signature=" + Sign(timestamp, key);
		}

		private async Task<HttpStatusCode> Upload(string name, byte[] content, string key = AppId, string id = null)
		{
			return (await _http.PostAsync(Url(UploadQuery(name, key, id)), new ByteArrayContent(content))).StatusCode;
		}

		/// <summary>
		/// Skips events until one starts with prefix, and skipped events are lost. Each wait lasts
		/// up to 10 s, so it throws only when the queue stays empty that long.
		/// </summary>
		private string NextEvent(string prefix)
		{
			string e;
			while (_events.TryTake(out e, TimeSpan.FromSeconds(10)))
				if (e.StartsWith(prefix)) return e;
			throw new TimeoutException("no event " + prefix);
		}

		[Fact]
		public async Task PhoneScansAndSendsAFile()
		{
			// /info is called twice; the final assertion checks that scanned still appears only
			// once.
			var info = JObject.Parse(await _http.GetStringAsync(Url("/info?id=" + _id)));
			Assert.Equal("Test PC", (string)info["friendlyName"]);
			Assert.Equal(AppId, (string)info["applicationId"]);
			await _http.GetStringAsync(Url("/info?id=" + _id));

			// 300000 bytes cycling through 0 to 255.
			var content = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray();
			Assert.Equal(HttpStatusCode.OK, await Upload("clip.mp4", content));

			// Take blocks with no timeout; these events must come first and in this order.
			Assert.Equal("scanned", _events.Take());
			Assert.Equal("started clip.mp4", _events.Take());
			Assert.StartsWith("progress", _events.Take());
			var path = NextEvent("complete ").Substring("complete ".Length);
			Assert.Equal(content, File.ReadAllBytes(path));
			File.Delete(path);
			// ToArray reads whatever is left in the queue after the complete event.
			Assert.DoesNotContain(_events.ToArray(), e => e == "scanned" || e.StartsWith("error"));
		}

		[Fact]
		public async Task QrCodeCarriesThePortAndAnIdThatOnlyThisServerAccepts()
		{
			var data = ScanQrCode();
			Assert.Equal(_port, (int)data["port"]);
			Assert.False(string.IsNullOrEmpty((string)data["address"]));
			Assert.Equal(HttpStatusCode.OK, (await _http.GetAsync(Url("/info?id=" + data["id"]))).StatusCode);
			// An id this server did not issue gets 403.
			Assert.Equal(HttpStatusCode.Forbidden, (await _http.GetAsync(Url("/info?id=0123456789"))).StatusCode);
		}

		[Fact]
		public async Task RefusedUploadsWriteNothing()
		{
			Assert.Equal(HttpStatusCode.Forbidden, await Upload("photo.jpg", new byte[10], id: "unknown"));
			// An executable extension and a path with a parent segment are both refused as
			// unsupported media.
			Assert.Equal(HttpStatusCode.UnsupportedMediaType, await Upload("tool.exe", new byte[10]));
			Assert.Equal(HttpStatusCode.UnsupportedMediaType, await Upload("../photo.jpg", new byte[10]));
			// A signature made with another key is rejected.
			Assert.Equal(HttpStatusCode.Forbidden, await Upload("photo.jpg", new byte[10], key: "OtherApp"));
			// Only the scanned event is present; the refused uploads raised no transfer events.
			Assert.Equal(new[] { "scanned" }, _events.ToArray());
		}

		[Fact]
		public void UploadCutOffMidFileIsCanceledAndRemoved()
		{
			// A raw socket lets the test announce 100000 bytes and send only 1000, which
			// HttpClient would not do.
			using (var client = new TcpClient("127.0.0.1", _port))
			{
				var stream = client.GetStream();
				var head = Encoding.ASCII.GetBytes("POST " + UploadQuery("cut.mov") + " HTTP/1.1\r\nHost: 127.0.0.1\r\nContent-Length: 100000\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(new byte[1000], 0, 1000);
				stream.Flush();
				// Waits for progress before leaving the using block closes the connection.
				NextEvent("progress");
			}
			// The early close gives canceled with the partial file's path, and that file no longer
			// exists.
			var path = NextEvent("canceled ").Substring("canceled ".Length);
			Assert.False(File.Exists(path));
			Assert.DoesNotContain(_events.ToArray(), e => e.StartsWith("complete") || e.StartsWith("error"));
		}

		[Fact]
		public async Task ImageLargerThanMaxDimensionIsScaledDown()
		{
			// A 400 by 200 image capped at 100 comes out 100 by 50, keeping its aspect ratio.
			_connect.SetMaxImageDimension(100);
			byte[] png;
			using (var bitmap = new Bitmap(400, 200))
			using (var stream = new MemoryStream())
			{
				// A blank 400 by 200 bitmap encoded as PNG.
				bitmap.Save(stream, ImageFormat.Png);
				png = stream.ToArray();
			}

			Assert.Equal(HttpStatusCode.OK, await Upload("wide.png", png));

			var path = NextEvent("complete ").Substring("complete ".Length);
			using (var image = Image.FromFile(path))
				Assert.Equal(new Size(100, 50), image.Size);
			File.Delete(path);
		}
	}
}
