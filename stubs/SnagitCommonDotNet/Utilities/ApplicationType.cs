// Stand-in for SnagitCommonDotNet's ApplicationType: which program hosts the shared WPF code.
namespace SnagitCommonDotNet.Utilities
{
	public enum ApplicationType
	{
		Snagit
	}
}
