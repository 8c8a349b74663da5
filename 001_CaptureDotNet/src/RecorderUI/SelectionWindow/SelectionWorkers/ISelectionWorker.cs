/*
 * Handles a selection's mouse button, mouse move and key events, each given only the mouse
 * position, so the key handlers receive no key.
 */
using System.Windows;

namespace CaptureDotNet.RecorderUI.SelectionWindow.SelectionWorkers
{
    public interface ISelectionWorker
    {
        void HandleMouseMove( Point absoluteMousePosition );

        void HandleMouseLeftButtonDown( Point absoluteMousePosition );

        void HandleMouseLeftButtonUp( Point absoluteMousePosition );

        void HandleMouseRightButtonDown( Point absoluteMousePosition );

        void HandleKeyDown( Point absoluteMousePosition );

        void HandleKeyUp( Point absoluteMousePosition );
    }
}
