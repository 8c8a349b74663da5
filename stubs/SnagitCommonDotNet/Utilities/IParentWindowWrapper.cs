// Stand-in for SnagitCommonDotNet's IParentWindowWrapper: the handle of the window that owns the capture UI.
using System;

namespace SnagitCommonDotNet.Utilities
{
	public interface IParentWindowWrapper
	{
		IntPtr Handle { get; }
	}
}
