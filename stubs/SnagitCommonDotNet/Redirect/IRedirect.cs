// Stand-in for SnagitCommonDotNet's IRedirect: opens a help page by its redirect name.
namespace SnagitCommonDotNet.Redirect
{
	public interface IRedirect
	{
		void LaunchRedirect(string redirect);
	}
}
