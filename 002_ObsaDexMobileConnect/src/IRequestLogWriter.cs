/*
 * Writes one string of request log data.
 */
namespace ObsaDex.MobileConnect
{
	public interface IRequestLogWriter
	{
		void Write(string dataToLog);
	}
}
