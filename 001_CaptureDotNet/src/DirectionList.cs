using System.Collections.Generic;
using CodeGeneration;
using WPFCommonControls;

namespace CaptureDotNet
{
    /// <summary>
    /// A List of Directions.
    /// </summary>
    [GenerateInteropDataObject(default(StringType))]
    public class DirectionList
    {
        #region Properties

        /// <summary>
        /// Gets or sets the list of Directions.
        /// </summary>
        public List<Direction> Directions { get; set; }
        #endregion
    }
}
