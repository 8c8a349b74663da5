/*
 * Idle selection worker that only watches the pointer. Each mouse move sets the manager's cursor
 * and modify direction from where the pointer sits relative to the complete frame. A left button
 * press with a direction set replaces the manager's worker with a NormalDragModifySelectionWorker
 * that starts at the press position. The button-up and key handlers do nothing.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow.SelectionWorkers
{
    public class NoDragModifySelectionWorker : ISelectionWorker
    {
        public NoDragModifySelectionWorker(ISelectionManager selectionManager)
        {
            SelectionManager = selectionManager;
        }

        protected ISelectionManager SelectionManager { get; set; }
        protected static Double MarginForError = 4;

        protected void CheckInnerModifyRectangles(Point position)
        {
            ModifyRectangle modifyRectangle =
                VideoRecorderBoundariesInteractionHelper.GetModifyRectangle(SelectionManager.
                                                                                VideoRecorderBoundaries, position);
            // When no modify rectangle is found, the cursor and direction from the previous move
            // are kept.
            if (modifyRectangle != null)
            {
                SelectionManager.Cursor = modifyRectangle.Cursor;
                SelectionManager.ModifyDirection = modifyRectangle.Direction;
            }
        }

        public void HandleMouseMove(Point absoluteMousePosition)
        {
            // Outside the frame the direction is reset to None, so a following button press starts
            // no drag.
            if (!SelectionManager.VideoRecorderBoundaries.CompleteFrame.Contains(absoluteMousePosition))
            {
                SelectionManager.Cursor = Cursors.Arrow;
                SelectionManager.ModifyDirection = SelectionModifyDirection.None;
            }
            else
            {
                CheckInnerModifyRectangles(absoluteMousePosition);
            }
        }

        public void HandleMouseLeftButtonDown(Point position)
        {
            if (SelectionManager.ModifyDirection != SelectionModifyDirection.None)
            {
                // The press position becomes the drag's starting point, and later mouse events go
                // to the new worker.
                SelectionManager.SelectionWorker = new NormalDragModifySelectionWorker(SelectionManager, position);
            }
        }

        public void HandleMouseLeftButtonUp(Point position)
        {
        }

        public void HandleMouseRightButtonDown(Point position)
        {
        }

        public void HandleKeyDown(Point position)
        {
        }

        public void HandleKeyUp(Point position)
        {
        }
    }
}
