/*
 * Maps a pointer position over the recording area to the move or resize action it triggers and the
 * cursor that goes with it. GetModifySelectionInfo builds the zones from RecorderBoundariesHelper
 * and tests them in a fixed priority: pan first, then the left corners and edge, then the right
 * ones, then top and bottom. GetCursor just takes the cursor from that result.
 */
using System.Windows;
using System.Windows.Input;
using CaptureDotNet.RecorderUI.SelectionWindow;

namespace CaptureDotNet.RecorderUI
{
    public class RecorderBoundariesInteractionHelper
    {
        public static Cursor GetCursor(RecorderBoundaries recorderBoundaries, Point position)
        {
            var modifyInfo = GetModifySelectionInfo(recorderBoundaries, position);
            // A position outside every zone yields null, and so no cursor.
            return (modifyInfo != null) ? modifyInfo.Cursor : null;
        }

        public static ModifySelectionInfo GetModifySelectionInfo(RecorderBoundaries recorderBoundaries, Point position)
        {
            //Pan Zone
            Rect panRect = RecorderBoundariesHelper.PanRect(recorderBoundaries);

            //Resize Zones
            Rect bottomRect = RecorderBoundariesHelper.BottomResizeRect(recorderBoundaries);
            Rect leftRect = RecorderBoundariesHelper.LeftResizeRect(recorderBoundaries);
            Rect rightRect = RecorderBoundariesHelper.RightResizeRect(recorderBoundaries);
            Rect topRect = RecorderBoundariesHelper.TopResizeRect(recorderBoundaries);

            // Pan is tested first because the pan zone overlaps the inner part of each resize
            // zone, so a point there moves the area instead of resizing it.
            if (panRect.Contains(position))
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.ScrollAll,
                    Direction = SelectionModifyDirection.PanArea
                };
            }

            bool bottomContains = bottomRect.Contains(position);
            bool leftContains = leftRect.Contains(position);
            bool rightContains = rightRect.Contains(position);
            bool topContains = topRect.Contains(position);

            // Corners are where two grown strips cross, an 11x11 square per corner. Example with
            // frame (99,99,202,152): the point (96,96) lies in the left zone (94,94,11,162) and in
            // the top zone (94,94,212,11), so it resizes NW.
            if (leftContains && topContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeNWSE,
                    Direction = SelectionModifyDirection.ResizeNW
                };
            }
            if (leftContains && bottomContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeNESW,
                    Direction = SelectionModifyDirection.ResizeSW
                };
            }
            // Left is tested before any right case, so when the area is narrow enough for the left
            // and right zones to overlap, the left edge wins.
            if (leftContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeWE,
                    Direction = SelectionModifyDirection.ResizeW
                };
            }
            if (rightContains && topContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeNESW,
                    Direction = SelectionModifyDirection.ResizeNE
                };
            }
            if (rightContains && bottomContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeNWSE,
                    Direction = SelectionModifyDirection.ResizeSE
                };
            }
            if (rightContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeWE,
                    Direction = SelectionModifyDirection.ResizeE
                };
            }
            // Top and bottom alone come last, after every corner has been ruled out.
            if (topContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeNS,
                    Direction = SelectionModifyDirection.ResizeN
                };
            }
            if (bottomContains)
            {
                return new ModifySelectionInfo
                {
                    Cursor = Cursors.SizeNS,
                    Direction = SelectionModifyDirection.ResizeS
                };
            }

            // Reached for points more than ResizeMargin outside the frame. Rect.Contains counts
            // the edges, so points on a zone's outer border still hit.
            return null;
        }
    }
}
