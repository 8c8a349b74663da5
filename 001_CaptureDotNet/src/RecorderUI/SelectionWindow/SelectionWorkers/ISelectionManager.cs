/*
 * Exposes the selection window state that a selection worker can read or set: the cursor, the
 * dimensions tip, the modify direction, the active worker, the boundaries and the video mode.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace CaptureDotNet.RecorderUI.SelectionWindow.SelectionWorkers
{
    public interface ISelectionManager
    {
        Cursor Cursor { get; set; }

        bool DimensionsTipVisible { get; set; }

        bool Modifying { set; }

        SelectionModifyDirection ModifyDirection { get; set; }

        ISelectionWorker SelectionWorker { get; set; }

        RecorderBoundaries RecorderBoundaries { get; }

        bool IsVideoMode { get; }
    }
}
