/*
 * Declares a check of a request's signature against its timestamp, returning whether they are
 * valid.
 */
namespace ObsaDex.MobileConnect.HttpServer
{
	public interface ICallSignature
	{
		bool IsValid(string signature, string requestTimestamp);
	}
}
