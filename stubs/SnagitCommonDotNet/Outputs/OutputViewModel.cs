// Stand-in for SnagitCommonDotNet.Outputs: the share destinations (outputs) a preset sends captures to.
namespace SnagitCommonDotNet.Outputs
{
	/// <summary>One output; None is the "no destination" placeholder in a preset's list.</summary>
	public class OutputViewModel
	{
		public static OutputViewModel None { get; } = new OutputViewModel("{00000000-0000-0000-0000-000000000000}");

		public OutputViewModel(string outputId) => OutputId = outputId;

		public string OutputId { get; }
	}

	/// <summary>The engine hands finished captures to the library's outputter through this.</summary>
	public interface IOutputterInterop
	{
	}
}
