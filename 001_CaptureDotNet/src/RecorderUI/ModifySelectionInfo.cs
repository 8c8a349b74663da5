using System.Windows.Input;
using CaptureDotNet.RecorderUI.SelectionWindow;

namespace CaptureDotNet.RecorderUI
{
    /// <summary>
    /// What a mouse position on the recording area allows: the cursor to show and the move or
    /// resize direction.
    /// </summary>
    public class ModifySelectionInfo
    {
        public Cursor Cursor { get; set; }

        public SelectionModifyDirection Direction { get; set; }
    }
}
