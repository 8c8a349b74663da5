/*
 * Screen-draw tools with explicit values 0, 1 and 2.
 */
using CodeGeneration;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    [GenerateInteropDataObject]
    public enum ScreenDrawTool
    {
        Arrow = 0,
        Rectangle = 1,
        Step = 2
    }
}
