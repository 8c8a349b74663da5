/*
 * Names how a selection is being changed: not at all, by moving the whole area, or by resizing
 * from one of eight edges or corners.
 */
using System.Windows;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow
{
    public enum SelectionModifyDirection
    {
        None,
        PanArea,
        ResizeNW,
        ResizeN,
        ResizeNE,
        ResizeE,
        ResizeSE,
        ResizeS,
        ResizeSW,
        ResizeW,
    }
}
