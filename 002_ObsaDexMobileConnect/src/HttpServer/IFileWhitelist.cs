/*
 * Declares a yes-or-no check on whether a file name is allowed.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IFileWhitelist
	{
		bool IsValid(string fileName);
	}
}
