/*
 * Selection settings that add a device name, which starts empty and is stored through the base
 * class's SetProperty.
 */
using System;
using System.Windows;

namespace CaptureDotNet.DataViewModel
{
  [Serializable]
  public class SelectionSettingsScannerCamera : SelectionSettings
  {
    public string DeviceName
    {
      get { return _deviceName; }
      set { SetProperty(ref _deviceName, value, nameof(DeviceName)); }
    }
    private string _deviceName = string.Empty;
  }
}
