using System;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Each id is a new random GUID in 32 hex digits, so it cannot be guessed.
	/// </summary>
	public class IdentifierProvider : IIdentifierProvider
	{
		public string GetId()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
