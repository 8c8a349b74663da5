using System;
using System.IO;

namespace ObsaDex.MobileConnect
{
	/// <summary>
	/// Appends each piece of data as a timestamped line to a log file, which is started anew once
	/// it grows past MaxLength bytes.
	/// </summary>
	public class RequestLogWriter : IRequestLogWriter
	{
		private const long MaxLength = 1024 * 1024;
		private readonly IFileSystem _fileSystem;
		private readonly string _logPath;

		public RequestLogWriter(IFileSystem fileSystem, string logPath)
		{
			_fileSystem = fileSystem;
			_logPath = logPath;
		}

		public void Write(string dataToLog)
		{
			var directory = Path.GetDirectoryName(_logPath);
			if (!_fileSystem.DirectoryExists(directory)) _fileSystem.CreateDirectory(directory);
			if (_fileSystem.FileExists(_logPath) && _fileSystem.GetFileLength(_logPath) > MaxLength) _fileSystem.DeleteFile(_logPath);
			_fileSystem.AppendAllText(_logPath, DateTime.Now.ToString("o") + " " + dataToLog + Environment.NewLine);
		}
	}
}
