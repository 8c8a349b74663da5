// Stand-in for SnagitCommonDotNet.Utilities.VmBase: the older view-model base (property-change notification).
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Utilities
{
	public abstract class VmBase : ViewModelBase
	{
	}
}
