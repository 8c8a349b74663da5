// Stand-in for SnagitCommonDotNet's SnagitPaths: the settings folder under the user's application data, created on first use.
using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities
{
	public class SnagitPaths : ISnagitPaths
	{
		private readonly string _userSettingsDirectory;

		public SnagitPaths() : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ObsaDex", "Capture")) { }

		public SnagitPaths(string userSettingsDirectory) => _userSettingsDirectory = userSettingsDirectory;

		public string UserSettingsDirectory => Directory.CreateDirectory(_userSettingsDirectory).FullName;
	}
}
