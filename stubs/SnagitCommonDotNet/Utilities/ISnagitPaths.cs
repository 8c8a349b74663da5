// Stand-in for SnagitCommonDotNet's ISnagitPaths: where the user's settings files live.
namespace SnagitCommonDotNet.Utilities
{
	public interface ISnagitPaths
	{
		string UserSettingsDirectory { get; }
	}
}
