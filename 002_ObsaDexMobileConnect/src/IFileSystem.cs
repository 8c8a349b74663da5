/*
 * File system operations: directory check and creation, appending text, file length, deletion and
 * existence.
 */
namespace ObsaDex.MobileConnect
{
	public interface IFileSystem
	{
		bool DirectoryExists(string directory);
		void CreateDirectory(string directory);
		void AppendAllText(string fullPath, string text);
		long GetFileLength(string fullPath);
		void DeleteFile(string fullPath);
		bool FileExists(string fullPath);
	}
}
