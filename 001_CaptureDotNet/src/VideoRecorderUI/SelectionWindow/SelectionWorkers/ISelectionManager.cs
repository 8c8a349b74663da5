/*
 * Holds the selection state that a worker reads and updates. This covers the cursor, the
 * visibility of the dimensions tip, a write-only modifying flag, the current direction, the active
 * worker and the recording boundaries.
 */
using System.Windows.Input;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow.SelectionWorkers
{
    public interface ISelectionManager
    {
        Cursor Cursor { get; set; }

        bool DimensionsTipVisible { get; set; }

        bool Modifying { set; }

        SelectionModifyDirection ModifyDirection { get; set; }

        ISelectionWorker SelectionWorker { get; set; }

        VideoRecorderBoundaries VideoRecorderBoundaries { get; }
    }
}
