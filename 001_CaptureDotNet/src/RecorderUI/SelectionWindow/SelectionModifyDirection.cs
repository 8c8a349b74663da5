/*
 * Names how a selection is being changed: not at all, moved whole, or resized from an edge or
 * corner.
 */
namespace CaptureDotNet.RecorderUI.SelectionWindow
{
    public enum SelectionModifyDirection : int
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

        ResizeW
    }
}
