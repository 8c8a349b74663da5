using System;
using System.Collections.Generic;
using CodeGeneration;

namespace CaptureDotNet
{
    /// <summary>
    /// A collection of output filenames
    /// </summary>
    [GenerateInteropDataObject(default(StringType))]
    public class PresetsProfilesImportFileNames 
    {
        #region Properties

        /// <summary>
        /// Gets or sets the list of filenames
        /// </summary>
        public List<String> FileNames { get; set; }
        #endregion
    }
}
