#region Using Statements

using System.Collections.Generic;
using CodeGeneration;

#endregion

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Wrapping class used for sending a list of devices over Interop.
	/// </summary>
	[GenerateInteropDataObject]
	public class DeviceListWrapper
	{
		/// <summary>
		/// The list of devices.
		/// </summary>
		public List<string> Devices { get; set; }
	}
}
