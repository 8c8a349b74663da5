/*
 * Defines the input handlers a selection worker implements for mouse moves, left and right button
 * presses, and key presses. Every handler, including the key handlers, receives the mouse position
 * in absolute coordinates.
 */
using System.Windows;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow.SelectionWorkers
{
    public interface ISelectionWorker
    {
        void HandleMouseMove(Point absoluteMousePosition);
        void HandleMouseLeftButtonDown(Point absoluteMousePosition);
        void HandleMouseLeftButtonUp(Point absoluteMousePosition);
        void HandleMouseRightButtonDown(Point absoluteMousePosition);
        void HandleKeyDown(Point absoluteMousePosition);
        void HandleKeyUp(Point absoluteMousePosition);
    }
}
