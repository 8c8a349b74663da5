using System;
using System.Security.Cryptography;
using System.Text;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// A signature is the lower-case hex HMAC-SHA256 of the timestamp (Unix seconds, UTC) keyed
	/// with the application id; it is accepted while the timestamp is within MaxAge of now.
	/// </summary>
	public class CallSignature : ICallSignature
	{
		private static readonly TimeSpan MaxAge = TimeSpan.FromMinutes(5);
		private readonly byte[] _key;

		public CallSignature(string applicationId)
		{
			_key = Encoding.UTF8.GetBytes(applicationId);
		}

		public bool IsValid(string signature, string requestTimestamp)
		{
			long seconds;
			if (signature == null || !long.TryParse(requestTimestamp, out seconds)) return false;
			var age = DateTimeOffset.UtcNow - DateTimeOffset.FromUnixTimeSeconds(seconds);
			if (age.Duration() > MaxAge) return false;
			using (var hmac = new HMACSHA256(_key))
			{
				var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(requestTimestamp));
				return string.Equals(BitConverter.ToString(hash).Replace("-", ""), signature, StringComparison.OrdinalIgnoreCase);
			}
		}
	}
}
