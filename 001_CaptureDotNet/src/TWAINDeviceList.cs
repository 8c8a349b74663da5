/*
 * Holds a list of device names, and Devices starts as null.
 */
using System.Collections.Generic;

namespace CaptureDotNet
{
  public class TWAINDeviceList
  {
    public List<string> Devices { get; set; }
  }
}
