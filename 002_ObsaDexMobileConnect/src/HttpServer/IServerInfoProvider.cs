/*
 * Supplies server details and ids, plus a settable friendly name and maximum image dimension.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IServerInfoProvider
	{
		string FriendlyName { get; set; }
        int MaxImageDimension { get; set; }
		string GetHostName();
		string GetPlatform();
		string GetServiceId();
		string[] GetSupportedApplications();
		string GetApplicationId();
	}
}
