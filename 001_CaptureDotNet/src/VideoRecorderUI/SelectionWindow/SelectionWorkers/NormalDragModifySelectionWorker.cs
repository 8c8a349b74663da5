/*
 * Moves or resizes the recording area while the left mouse button is held, according to the
 * manager's ModifyDirection. The constructor reads that direction and the current
 * RecordingAreaScaled once, saving the fixed corner opposite the grabbed handle and the cursor's
 * distance from that handle. Each HandleMouseMove then rebuilds RecordingAreaScaled from those
 * saved values and the new cursor position. Resizes go through RectWithVideoTechLimitations, which
 * makes each dimension even and clamps it to the MP4 limits while holding the anchor side in
 * place. Releasing the button clears the modifying state and replaces the manager's worker with a
 * NoDragModifySelectionWorker, which ends the drag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using CaptureDotNet.Utils;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using Screen = System.Windows.Forms.Screen;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow.SelectionWorkers
{
    /// <summary>
    /// One instance serves one drag: it is built when a drag starts and dropped on left button up.
    /// </summary>
    public class NormalDragModifySelectionWorker : ISelectionWorker
    {
        /// <summary>
        /// Size limits applied by RectWithVideoTechLimitations. All four are even, so clamping to
        /// them keeps a dimension that was just rounded to an even number even.
        /// </summary>
        public static readonly double MP4_VIDEO_HEIGHT_MIN = 64;
        public static readonly double MP4_VIDEO_HEIGHT_MAX = 1080;
        public static readonly double MP4_VIDEO_WIDTH_MIN = 64;
        public static readonly double MP4_VIDEO_WIDTH_MAX = 1920;

        /// <summary>
        /// Taken at button press. Storing the cursor's offset from the grabbed edge or corner keeps
        /// the handle from jumping to the cursor on the first move.
        /// </summary>
        public NormalDragModifySelectionWorker(ISelectionManager selectionManager, Point absoluteMousePosition)
        {
            SelectionManager = selectionManager;
            // The tip is shown for every resize and hidden again below for panning. Setting
            // Modifying to true hides the HUD through the manager.
            SelectionManager.DimensionsTipVisible = true;
            SelectionManager.Modifying = true;
            Rect rect = SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled;

            switch (SelectionManager.ModifyDirection)
            {
                case SelectionModifyDirection.PanArea:
                    // For panning the offset is measured from the top-left corner, so the
                    // rectangle keeps its grip point under the cursor.
                    OffsetFromMouseToSelection = absoluteMousePosition - rect.TopLeft;
                    SelectionManager.DimensionsTipVisible = false;
                    break;

                case SelectionModifyDirection.ResizeN:
                    // Edge handles store an offset on one axis only, because the other axis is
                    // taken from the current rectangle on each move.
                    OffsetFromMouseToSelection = new Vector(0, absoluteMousePosition.Y - rect.Top);
                    AnchorPoint = rect.BottomLeft;
                    break;

                case SelectionModifyDirection.ResizeNE:
                    OffsetFromMouseToSelection = absoluteMousePosition - rect.TopRight;
                    AnchorPoint = rect.BottomLeft;
                    break;

                case SelectionModifyDirection.ResizeE:
                    // Example: rect from (100,50) to (300,250) with the cursor at X=298 gives
                    // offset (-2,0) and anchor (100,50). A move to X=400 produces corner
                    // (402,250), so the new width is 302.
                    OffsetFromMouseToSelection = new Vector(absoluteMousePosition.X - rect.Right, 0);
                    AnchorPoint = rect.TopLeft;
                    break;

                case SelectionModifyDirection.ResizeSE:
                    OffsetFromMouseToSelection = absoluteMousePosition - rect.BottomRight;
                    AnchorPoint = rect.TopLeft;
                    break;

                case SelectionModifyDirection.ResizeS:
                    OffsetFromMouseToSelection = new Vector(0, absoluteMousePosition.Y - rect.Bottom);
                    AnchorPoint = rect.TopRight;
                    break;

                case SelectionModifyDirection.ResizeSW:
                    OffsetFromMouseToSelection = absoluteMousePosition - rect.BottomLeft;
                    AnchorPoint = rect.TopRight;
                    break;

                case SelectionModifyDirection.ResizeW:
                    OffsetFromMouseToSelection = new Vector(absoluteMousePosition.X - rect.Left, 0);
                    AnchorPoint = rect.BottomRight;
                    break;

                case SelectionModifyDirection.ResizeNW:
                    OffsetFromMouseToSelection = absoluteMousePosition - rect.TopLeft;
                    AnchorPoint = rect.BottomRight;
                    break;
            }
        }

        /// <summary>
        /// The corner that stays fixed during a resize. It is left at its default for panning,
        /// which does not read it.
        /// </summary>
        protected Point AnchorPoint { get; set; }

        /// <summary>
        /// Cursor position minus the grabbed handle's position when the drag started.
        /// </summary>
        protected Vector OffsetFromMouseToSelection { get; set; }

        /// <summary>
        /// The selection window's view model implements this interface, so writes here update the
        /// bound UI.
        /// </summary>
        protected ISelectionManager SelectionManager { get; set; }

        public void HandleMouseMove(Point absoluteMousePosition)
        {
            switch (SelectionManager.ModifyDirection)
            {
                case SelectionModifyDirection.PanArea:
                    // Screen bounds are collected again on every move.
                    List<Rectangle> bounds = new List<Rectangle>();
                    foreach (Screen screen in Screen.AllScreens)
                    {
                        bounds.Add(screen.Bounds);
                    }
                    ScreenBoundsLogic screenBoundsLogic = new ScreenBoundsLogic(bounds);
                    // New top-left corner is the cursor minus the stored grip offset.
                    Point newUpperLeftPoint = new Point(absoluteMousePosition.X - OffsetFromMouseToSelection.X, absoluteMousePosition.Y - OffsetFromMouseToSelection.Y);
                    // The point is passed by ref together with the current size, so
                    // ScreenBoundsLogic can adjust it in place before it is used.
                    screenBoundsLogic.LimitUpperLeftPointByAllBounds(ref newUpperLeftPoint, SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Width, SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Height);
                    // Only the position changes. The size is copied from the current rectangle, so
                    // panning never resizes.
                    SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled = new Rect(newUpperLeftPoint, SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Size);
                    break;

                case SelectionModifyDirection.ResizeNW:
                case SelectionModifyDirection.ResizeNE:
                case SelectionModifyDirection.ResizeSE:
                case SelectionModifyDirection.ResizeSW:
                    // Corner handles let both axes follow the cursor, so the rectangle spans from
                    // the anchor to the cursor minus the offset.
                    SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled = RectWithVideoTechLimitations(AnchorPoint, (absoluteMousePosition - OffsetFromMouseToSelection));
                    break;

                case SelectionModifyDirection.ResizeN:
                    // X comes from the current right edge and Y from the cursor. The offset's X is
                    // zero, so only the top edge moves.
                    SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled = RectWithVideoTechLimitations(AnchorPoint,
                        new Point(SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Right, absoluteMousePosition.Y) - OffsetFromMouseToSelection);
                    break;

                case SelectionModifyDirection.ResizeE:
                    // Y comes from the current bottom edge, so only the right edge follows the
                    // cursor.
                    SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled = RectWithVideoTechLimitations(AnchorPoint,
                        new Point(absoluteMousePosition.X, SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Bottom) - OffsetFromMouseToSelection);
                    break;

                case SelectionModifyDirection.ResizeS:
                    SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled = RectWithVideoTechLimitations(AnchorPoint,
                        new Point(SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Left, absoluteMousePosition.Y) - OffsetFromMouseToSelection);
                    break;

                case SelectionModifyDirection.ResizeW:
                    SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled = RectWithVideoTechLimitations(AnchorPoint,
                        new Point(absoluteMousePosition.X, SelectionManager.VideoRecorderBoundaries.RecordingAreaScaled.Top) - OffsetFromMouseToSelection);
                    break;
            }
        }

        /// <summary>
        /// Builds the rectangle spanning the two points, then fixes its size in three steps in this
        /// order: even rounding, minimum clamp, maximum clamp. When adjustment lies left of or
        /// above origin, the rectangle extends from the adjustment point to the origin. Each step
        /// then shifts X or Y so that the edge at origin stays where it was.
        /// </summary>
        protected Rect RectWithVideoTechLimitations(Point origin, Point adjustment)
        {
            Rect adjustmentRect = new Rect(origin, adjustment);

            // This fixes a video encoding problem that can occur if both x and y resolutions are not a multiple of 2
            if ((int)adjustmentRect.Width % 2 == 1)
            {
                // The check truncates, so a width of 101.4 counts as odd and becomes 102.4.
                adjustmentRect.Width += 1;
                // Dragging left means the right edge is the anchor, so X moves back by 1 to keep
                // that edge fixed.
                if (adjustment.X < origin.X)
                {
                    adjustmentRect.X -= 1;
                }
            }
            if ((int)adjustmentRect.Height % 2 == 1)
            {
                adjustmentRect.Height += 1;
                if (adjustment.Y < origin.Y)
                {
                    adjustmentRect.Y -= 1;
                }
            }

            // Too small resolution for MP4
            if (adjustmentRect.Height < MP4_VIDEO_HEIGHT_MIN)
            {
                // Example: dragging above the anchor to a height of 40 moves Y by 40-64 = -24,
                // which leaves the bottom edge at the anchor with height 64.
                if (adjustment.Y < origin.Y)
                {
                    adjustmentRect.Y += (adjustmentRect.Height - MP4_VIDEO_HEIGHT_MIN);
                }
                adjustmentRect.Height = MP4_VIDEO_HEIGHT_MIN;
            }
            if (adjustmentRect.Width < MP4_VIDEO_WIDTH_MIN)
            {
                if (adjustment.X < origin.X)
                {
                    adjustmentRect.X += (adjustmentRect.Width - MP4_VIDEO_WIDTH_MIN);
                }
                adjustmentRect.Width = MP4_VIDEO_WIDTH_MIN;
            }

            // Too large resolution for MP4
            if (adjustmentRect.Height > MP4_VIDEO_HEIGHT_MAX)
            {
                if (adjustment.Y < origin.Y)
                {
                    // Example: a height of 1200 moves Y down by 120, so the bottom stays at the
                    // anchor.
                    adjustmentRect.Y += (adjustmentRect.Height - MP4_VIDEO_HEIGHT_MAX);
                }
                adjustmentRect.Height = MP4_VIDEO_HEIGHT_MAX;
            }
            if (adjustmentRect.Width > MP4_VIDEO_WIDTH_MAX)
            {
                if (adjustment.X < origin.X)
                {
                    adjustmentRect.X += (adjustmentRect.Width - MP4_VIDEO_WIDTH_MAX);
                }
                adjustmentRect.Width = MP4_VIDEO_WIDTH_MAX;
            }
            return adjustmentRect;
        }

        /// <summary>
        /// Button presses during a drag are ignored. The drag ends only on left button up.
        /// </summary>
        public void HandleMouseLeftButtonDown(Point absoluteMousePosition)
        {
        }

        /// <summary>
        /// Modifying=false brings the HUD back. Swapping the worker means later moves no longer
        /// resize the area.
        /// </summary>
        public void HandleMouseLeftButtonUp(Point absoluteMousePosition)
        {
            SelectionManager.DimensionsTipVisible = false;
            SelectionManager.Modifying = false;
            SelectionManager.SelectionWorker = new NoDragModifySelectionWorker(SelectionManager);
        }

        public void HandleMouseRightButtonDown(Point absoluteMousePosition)
        {
        }

        public void HandleKeyDown(Point absoluteMousePosition)
        {
        }

        public void HandleKeyUp(Point absoluteMousePosition)
        {
        }

        private void HandleKeyStrokes(Point absoluteMousePosition)
        {
        }
    }
}
