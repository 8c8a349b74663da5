using System;
using System.Net;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Describes this computer and the one application that the server serves.
	/// </summary>
	public class ServerInfoProvider : IServerInfoProvider
	{
		private readonly string _applicationId;
		private readonly IServiceIdProvider _serviceIdProvider;

		public ServerInfoProvider(string applicationId, string friendlyName, int maxImageDimension, IServiceIdProvider serviceIdProvider)
		{
			_applicationId = applicationId;
			_serviceIdProvider = serviceIdProvider;
			FriendlyName = friendlyName;
			MaxImageDimension = maxImageDimension;
		}

		public string FriendlyName { get; set; }

		/// <summary>
		/// Largest edge of a saved image in pixels; 0 or less keeps images as they come.
		/// </summary>
		public int MaxImageDimension { get; set; }

		public string GetHostName()
		{
			return Dns.GetHostName();
		}

		public string GetPlatform()
		{
			return Environment.OSVersion.Platform.ToString();
		}

		public string GetServiceId()
		{
			return _serviceIdProvider.GetServiceId(_applicationId);
		}

		public string[] GetSupportedApplications()
		{
			return new[] { _applicationId };
		}

		public string GetApplicationId()
		{
			return _applicationId;
		}
	}
}
