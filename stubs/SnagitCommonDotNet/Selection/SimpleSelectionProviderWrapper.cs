// Stand-in for the Selection library's SimpleSelectionProviderWrapper: wraps the simple (rectangle only) selection provider. The native capture engine resolves it; no file of this project calls its members.
namespace Selection
{
	public interface ISimpleSelectionProviderWrapper { }

	public class SimpleSelectionProviderWrapper : ISimpleSelectionProviderWrapper { }
}
