// Stand-in for SnagitCommonDotNet's IDotNetAppUtils: the host's WPF application setup.
namespace SnagitCommonDotNet.Utilities
{
	public interface IDotNetAppUtils
	{
	}
}
