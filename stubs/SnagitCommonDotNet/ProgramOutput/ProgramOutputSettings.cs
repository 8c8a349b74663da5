// Stand-in for SnagitCommonDotNet.ProgramOutput.ProgramOutputSettings: an external program a capture can be sent to.
using System;

namespace SnagitCommonDotNet.ProgramOutput
{
	[Serializable]
	public class ProgramOutputSettings
	{
		public string DisplayName { get; set; }
		public string Executable { get; set; }
		public string Parameters { get; set; }
		public bool IsImageOutput { get; set; }
		public bool IsVideoOutput { get; set; }
	}
}
