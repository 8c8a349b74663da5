using System.Linq;

namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Forms a DNS-SD style service type from the application id's letters and digits.
	/// </summary>
	public class ServiceIdProvider : IServiceIdProvider
	{
		public string GetServiceId(string applicationId)
		{
			return "_" + new string(applicationId.ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray()) + "._tcp";
		}
	}
}
