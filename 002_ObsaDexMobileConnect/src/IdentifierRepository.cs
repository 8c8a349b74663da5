using System.Collections.Generic;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Keeps ids in memory; safe to use from several request threads.
	/// </summary>
	public class IdentifierRepository : IIdentifierRepository
	{
		private readonly HashSet<string> _ids = new HashSet<string>();

		public void Add(string id)
		{
			lock (_ids) _ids.Add(id);
		}

		public bool Verify(string id)
		{
			lock (_ids) return id != null && _ids.Contains(id);
		}

		public void ClearAll()
		{
			lock (_ids) _ids.Clear();
		}
	}
}
