// Stand-in for the Selection library's SelectionProviderWrapper: wraps the region selection provider. The native capture engine resolves it; no file of this project calls its members.
namespace Selection
{
	public interface ISelectionProviderWrapper { }

	public class SelectionProviderWrapper : ISelectionProviderWrapper { }
}
