/*
 * Reports current and minimum version numbers as integers.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
	public interface IVersionProvider
	{
		int GetCurrent();
		int GetMinimum();
	}
}
