// Stand-in for SnagitCommonDotNet's IParentWindowWrapperInterop: the capture window hands its root handle and activation here.
using System;

namespace SnagitCommonDotNet.Utilities
{
	public interface IParentWindowWrapperInterop
	{
		void SetRootHandle(IntPtr handle);
		void NotifyWindowActivated(bool activated);
	}
}
