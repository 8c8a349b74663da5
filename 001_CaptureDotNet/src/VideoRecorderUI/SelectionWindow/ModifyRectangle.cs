/*
 * Groups an area with the cursor and modify direction that a selection worker applies for it.
 */
using System.Windows.Input;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow
{
    public class ModifyRectangle
    {
        public System.Windows.Rect Area;
        public Cursor Cursor;
        public SelectionModifyDirection Direction;
    }
}
