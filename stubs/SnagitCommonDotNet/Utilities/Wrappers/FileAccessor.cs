// Stand-in for SnagitCommonDotNet.Utilities.Wrappers.IFileAccessor/FileAccessor: whole-file text reads and writes behind an interface.
using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
	public interface IFileAccessor
	{
		string ReadAllText(string path);

		void WriteAllText(string path, string contents);
	}

	public class FileAccessor : IFileAccessor
	{
		public string ReadAllText(string path) => File.ReadAllText(path);

		public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);
	}
}
