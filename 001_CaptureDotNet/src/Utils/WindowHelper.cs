/*
 * For each (parent, child) pair that Pairwise yields from the non-null windows, makes the parent
 * the child's owner and activates the child. If that throws InvalidOperationException, it restarts
 * with that parent removed.
 */
using System;
using System.Linq;
using System.Windows;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.Utils
{
	class WindowHelper
	{
		public static void StackWindows(params Window[] windows)
		{
			foreach ((Window parent, Window child) in windows.Where(w => w != null).Pairwise())
			{
				try
				{
					child.Owner = parent;
					child.Activate();
				}
				catch (InvalidOperationException)
				{
					var newList = windows.Where(w => w != parent).ToArray();
					StackWindows(newList);
					break;
				}
			}
		}
	}
}
