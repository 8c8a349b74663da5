/*
 * Drawing operation fed the pointer position on press, move and release.
 */
using System.Windows;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    internal interface IScreenDrawOperation
    {
        void OnMouseDown(Point position);
        void OnMouseMove(Point position);
        void OnMouseUp(Point position);
    }
}
