// Stand-in for SnagitCommonDotNet.Utilities.IgnoreWindowForParentingAttribute: marks a window class that must never become the parent of other windows.
using System;

namespace SnagitCommonDotNet.Utilities
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class IgnoreWindowForParentingAttribute : Attribute
	{
	}
}
