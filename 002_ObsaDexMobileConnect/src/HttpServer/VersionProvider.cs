namespace ObsaDex.MobileConnect.HttpServer
{
	/// <summary>
	/// Version of the phone protocol that this server speaks (requests /info and /upload).
	/// </summary>
	public class VersionProvider : IVersionProvider
	{
		public int GetCurrent()
		{
			return 1;
		}

		public int GetMinimum()
		{
			return 1;
		}
	}
}
