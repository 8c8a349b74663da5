/*
 * Declares an id source and a store that adds, verifies and clears ids.
 */
namespace ObsaDex.MobileConnect
{
	public interface IIdentifierProvider
	{
		string GetId();
	}

	public interface IIdentifierRepository
	{
		void Add(string id);
		bool Verify(string id);
        void ClearAll();
	}
}
