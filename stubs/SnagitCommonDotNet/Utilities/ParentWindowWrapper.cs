// Stand-in for SnagitCommonDotNet's ParentWindowWrapper: keeps the root window handle it is given.
using System;

namespace SnagitCommonDotNet.Utilities
{
	public class ParentWindowWrapper : IParentWindowWrapper, IParentWindowWrapperInterop
	{
		public IntPtr Handle { get; private set; }

		public void SetRootHandle(IntPtr handle) => Handle = handle;

		public void NotifyWindowActivated(bool activated) { }
	}
}
