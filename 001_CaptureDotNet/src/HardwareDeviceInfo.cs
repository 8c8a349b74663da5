using System;
using System.Collections.Generic;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet
{
    /// <summary>
    /// A basic hardware device interop object
    /// </summary>
    [Serializable]
    [GenerateInteropDataObject(default(StringType))]
    public class HardwareDeviceInfo : ViewModelBase
    {
        private AvailabilityStatus _availability;
        #region Construction

        /// <summary>
        /// Constructs a HardwareDeviceInfo object from the given HardwareDeviceInfo
        /// </summary>
        /// <param name="info">The HardwareDeviceInfo that will be used for the construction of this object</param>
        public HardwareDeviceInfo(HardwareDeviceInfo info)
        {
            // Copies the three values one by one; a null info throws NullReferenceException.
            Availability = info.Availability;
            DisplayName = info.DisplayName;
            DevicePath = info.DevicePath;
        }
		
		/// <summary>
		/// Constructs a HardwareDeviceInfo object
		/// </summary>
        public HardwareDeviceInfo()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the device availability
        /// </summary>
        public AvailabilityStatus Availability
        {
            get { return _availability; }
            // Only Availability raises change notification; DisplayName and DevicePath are plain
            // auto-properties.
            set { SetProperty(ref _availability, value); }
        }

        /// <summary>
        /// Gets or sets the device name
        /// </summary>
        public String DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the device path
        /// </summary>
        public String DevicePath { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether two HardwareDeviceInfo objects have the same value.
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns>True if the values are the same, otherwise false</returns>
        public override Boolean Equals(object obj)
        {
            HardwareDeviceInfo other = obj as HardwareDeviceInfo;
            // A device with a null or empty path equals nothing, not even itself, so such devices
            // never match in lookups.
            if (other == null ||
                other.DevicePath == null ||
                other.DevicePath.Length == 0)
            {
                return false;
            }

            return String.Compare(DevicePath, other.DevicePath, StringComparison.OrdinalIgnoreCase) == 0;
        }


        /// <summary>
        /// Returns a unique hash code
        /// </summary>
        /// <returns>A hash code</returns>
        public override Int32 GetHashCode()
        {
            // The hash uses the same case-insensitive comparer as Equals, so paths that differ
            // only in case land in the same bucket.
            if (DevicePath == null)
            {
                // A null path hashes to 0; that object is never equal to anything, so the value
                // only has to be stable.
                return 0;
            }
            else
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(DevicePath);
            }
        }
        #endregion
    }

    /// <summary>
    /// A collection of HardwareDeviceInfo objects
    /// </summary>
    [GenerateInteropDataObject(default(StringType))]
    public class HwDeviceInfoList
    {
        #region Properties

        /// <summary>
        /// Gets or sets the list of devices
        /// </summary>
        public List<HardwareDeviceInfo> Devices { get; set; }
        #endregion
    }
}
