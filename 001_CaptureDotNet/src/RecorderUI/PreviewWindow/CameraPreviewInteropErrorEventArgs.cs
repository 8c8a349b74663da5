namespace CaptureDotNet.RecorderUI.PreviewWindow
{
    using System;
    using System.Security;

    using CodeGeneration;

    /// <summary>
    /// Argument for camera preview interop errors
    /// </summary>
    [GenerateInterop(GenerateWrappers.InterfaceComClass)]
    [SecurityCritical]
    public class CameraPreviewInteropErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets an integer representing an error
        /// </summary>
        public int Error { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the error is fatal
        /// </summary>
        public bool Fatal { get; set; }
    }
}
