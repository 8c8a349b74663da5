// Stand-in for SnagitCommonDotNet.InteropColor: a colour as the engine reads it, one byte a channel.
using CodeGeneration;

namespace SnagitCommonDotNet
{
	[GenerateInteropDataObject]
	public class InteropColor
	{
		public byte Red { get; set; }
		public byte Green { get; set; }
		public byte Blue { get; set; }
	}
}
