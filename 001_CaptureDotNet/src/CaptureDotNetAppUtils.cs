/*
 * Adapts the shared application utilities for the capture app: the registry config goes to the
 * base class, and the overrides supply a CaptureApp instance and report the Snagit application
 * type.
 */
using System.Windows;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet
{
    public class CaptureDotNetAppUtils : DotNetAppUtils
    {
        #region Constructors and Destructors

        public CaptureDotNetAppUtils(IRegistryConfig registry)
            : base(registry)
        {
        }
        #endregion

        #region Properties
        protected override Application CreateApplication()
        {
            return new CaptureApp();
        }

        /// <summary>
        /// Empty override, so a theme change to match the system triggers no extra work here.
        /// </summary>
        protected override void OnThemeChangedToMatchSystem()
        {
        }
        #endregion

        #region Public Methods and Operators

        public override ApplicationType ApplicationType()
        {
            return SnagitCommonDotNet.Utilities.ApplicationType.Snagit;
        }
        #endregion
    }
}
