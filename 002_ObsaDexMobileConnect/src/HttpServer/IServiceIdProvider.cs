/*
 * Maps an application id to a service id string.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IServiceIdProvider
	{
		string GetServiceId(string applicationId);
	}
}
