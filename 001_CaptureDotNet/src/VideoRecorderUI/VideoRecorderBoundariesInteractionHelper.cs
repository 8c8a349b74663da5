/*
 * Maps a mouse position over the recorder frame to a drag action, a cursor and a hot-zone
 * rectangle. GetModifyRectangle builds the four absolute border bands. It tests the scaled
 * recording area first, then the bands, with corners before sides, and passes the chosen case to a
 * private builder. Every builder creates its result through GetModifyRect. GetCursor only reads
 * the cursor from that result. The examples use a scaled area of (100,50,200,100), which gives a
 * left band of (80,46,20,108), a right band of (300,46,20,108), a top band of (80,46,240,4) and a
 * bottom band of (80,150,240,4).
 */
#region Using directives

using System.Windows;
using System.Windows.Input;

#endregion

namespace CaptureDotNet.VideoRecorderUI
{
    public class VideoRecorderBoundariesInteractionHelper
    {
        public static Cursor GetCursor(VideoRecorderBoundaries videoRecorderBoundaries, Point position)
        {
            // A position over no part of the frame yields no rectangle, so the cursor is null too.
            SelectionWindow.ModifyRectangle modifyRect = GetModifyRectangle(videoRecorderBoundaries, position);
            if (modifyRect != null)
            {
                return modifyRect.Cursor;
            }

            return null;
        }

        public static SelectionWindow.ModifyRectangle GetModifyRectangle(VideoRecorderBoundaries videoRecorderBoundaries, Point position)
        {
            SelectionWindow.ModifyRectangle modifyRect = null;
            Rect recordingRect = videoRecorderBoundaries.RecordingAreaScaled;
            Rect bottomRect = VideoRecorderBoundariesHelper.BottomBoundaryAbsolute(videoRecorderBoundaries);
            Rect leftRect = VideoRecorderBoundariesHelper.LeftBoundaryAbsolute(videoRecorderBoundaries);
            Rect rightRect = VideoRecorderBoundariesHelper.RightBoundaryAbsolute(videoRecorderBoundaries);
            Rect topRect = VideoRecorderBoundariesHelper.TopBoundaryAbsolute(videoRecorderBoundaries);

            // pan on pixel
            if (recordingRect.Contains(position))
            {
                // Rect.Contains counts edges as inside. A point on an edge shared by the area and
                // a band, such as x = 100, pans because this test runs first.
                modifyRect = GetPanModifyRect(bottomRect, leftRect, rightRect, topRect);
            }
            else
            {
                bool onBottom = bottomRect.Contains(position);
                bool onLeft = leftRect.Contains(position);
                bool onRight = rightRect.Contains(position);
                bool onTop = topRect.Contains(position);

                // The side bands run the full frame height and the top and bottom bands the full
                // width, so each corner square lies in two bands. Corner pairs are tested before
                // single sides; otherwise the left or right band would claim the corner. For
                // example, (85,152) lies in the left and bottom bands and gives ResizeSW.
                if (onLeft && onTop)
                    modifyRect = GetNWCornerModifyRect(leftRect, topRect);
                else if (onLeft && onBottom)
                    modifyRect = GetSWCornerModifyRect(bottomRect, leftRect);
                else if (onLeft)
                    modifyRect = GetWSideModifyRect(leftRect);
                else if (onRight && onTop)
                    modifyRect = GetNECornerModifyRect(rightRect, topRect);
                else if (onRight && onBottom)
                    modifyRect = GetSECornerModifyRect(bottomRect, rightRect);
                else if (onRight)
                    modifyRect = GetESideModifyRect(rightRect);
                else if (onTop)
                    modifyRect = GetNSideModifyRect(leftRect, rightRect, topRect);
                else if (onBottom)
                    modifyRect = GetSSideModifyRect(bottomRect, leftRect, rightRect);
            }
            // Null when the position falls outside the area and outside all four bands.
            return modifyRect;
        }
        
        #region RectResizing

        /// <summary>
        /// This is a fuzzy area to catch imprecise interactions with the selection 
        /// bounding border that is four pixels wide.
        /// </summary>
        private static readonly double MarginForError = 4;

        /// <summary>
        /// The hot zone extends MarginForError beyond the band on both sides and is shortened by
        /// MarginForError at each end, with the height floored at 0. The right band (300,46,20,108)
        /// gives (296,50,28,100).
        /// </summary>
        private static SelectionWindow.ModifyRectangle GetESideModifyRect(Rect rightRect)
        {
            return GetModifyRect(rightRect.Left - MarginForError, rightRect.Top + MarginForError,
                                                     rightRect.Width + (MarginForError * 2), System.Math.Max(rightRect.Height - (MarginForError * 2), 0),
                                                     Cursors.SizeWE,
                                                     SelectionWindow.SelectionModifyDirection.ResizeE);
        }

        /// <summary>
        /// Same shape as the east side: the left band (80,46,20,108) gives (76,50,28,100).
        /// </summary>
        private static SelectionWindow.ModifyRectangle GetWSideModifyRect(Rect leftRect)
        {
            return GetModifyRect(leftRect.Left - MarginForError, leftRect.Top + MarginForError,
                                                     leftRect.Width + (MarginForError * 2), System.Math.Max(leftRect.Height - (MarginForError * 2), 0),
                                                     Cursors.SizeWE,
                                                     SelectionWindow.SelectionModifyDirection.ResizeW);
        }

        private static SelectionWindow.ModifyRectangle GetSSideModifyRect(Rect bottomRect, Rect leftRect, Rect rightRect)
        {
            // Starts MarginForError past the left band and stops MarginForError short of the right
            // band, with the width floored at 0. It is 8 tall and centred on the bottom band's top
            // edge: (104,146,192,8).
            return GetModifyRect(leftRect.Left + leftRect.Width + MarginForError, 
                bottomRect.Top - MarginForError,
                                                     System.Math.Max(rightRect.Left - leftRect.Right - (MarginForError * 2), 0), MarginForError * 2,
                                                     Cursors.SizeNS,
                                                     SelectionWindow.SelectionModifyDirection.ResizeS);
        }

        private static SelectionWindow.ModifyRectangle GetNSideModifyRect(Rect leftRect, Rect rightRect, Rect topRect)
        {
            // Same span as the south side, but centred on the top band's top edge: (104,42,192,8).
            return GetModifyRect(leftRect.Left + leftRect.Width + MarginForError, topRect.Top - MarginForError,
                                                     System.Math.Max(rightRect.Left - leftRect.Right - (MarginForError * 2), 0), MarginForError * 2,
                                                     Cursors.SizeNS,
                                                     SelectionWindow.SelectionModifyDirection.ResizeN);
        }

        private static SelectionWindow.ModifyRectangle GetSWCornerModifyRect(Rect bottomRect, Rect leftRect)
        {
            // Corner zones take the side band's widened horizontal span and the 8-high strip of
            // the adjacent edge: (76,146,28,8).
            return GetModifyRect(leftRect.Left - MarginForError, bottomRect.Top - MarginForError,
                                                     leftRect.Width + (MarginForError * 2), MarginForError * 2,
                                                     Cursors.SizeNESW,
                                                     SelectionWindow.SelectionModifyDirection.ResizeSW);
        }

        private static SelectionWindow.ModifyRectangle GetSECornerModifyRect(Rect bottomRect, Rect rightRect)
        {
            // (296,146,28,8) in the example. SE uses the NW-SE diagonal cursor, as NW does.
            return GetModifyRect(rightRect.Left - MarginForError, bottomRect.Top - MarginForError,
                                                     rightRect.Width + (MarginForError * 2), MarginForError * 2,
                                                     Cursors.SizeNWSE,
                                                     SelectionWindow.SelectionModifyDirection.ResizeSE);
        }

        private static SelectionWindow.ModifyRectangle GetNECornerModifyRect(Rect rightRect, Rect topRect)
        {
            // (296,42,28,8) in the example, with the NE-SW diagonal cursor.
            return GetModifyRect(rightRect.Left - MarginForError, topRect.Top - MarginForError,
                                                     rightRect.Width + (MarginForError * 2), MarginForError * 2,
                                                     Cursors.SizeNESW,
                                                     SelectionWindow.SelectionModifyDirection.ResizeNE);
        }

        private static SelectionWindow.ModifyRectangle GetNWCornerModifyRect(Rect leftRect, Rect topRect)
        {
            // (76,42,28,8) in the example.
            return GetModifyRect(leftRect.Left - MarginForError, topRect.Top - MarginForError,
                                                     leftRect.Width + (MarginForError * 2), MarginForError * 2,
                                                     Cursors.SizeNWSE,
                                                     SelectionWindow.SelectionModifyDirection.ResizeNW);
        }

        private static SelectionWindow.ModifyRectangle GetPanModifyRect(Rect bottomRect, Rect leftRect, Rect rightRect, Rect topRect)
        {
            // Before the Inflate call below, the span between the inner edges of the four bands
            // equals the scaled recording area: (100,50,200,100) in the example.
            SelectionWindow.ModifyRectangle modifyRect = GetModifyRect(leftRect.Right, topRect.Bottom,
                                                     rightRect.Left - leftRect.Right, bottomRect.Top - topRect.Bottom,
                                                     Cursors.ScrollAll,
                                                     SelectionWindow.SelectionModifyDirection.PanArea);
            modifyRect.Area.Inflate(-MarginForError, -MarginForError);
            return modifyRect;
        }

        private static SelectionWindow.ModifyRectangle GetModifyRect(double left, double top, double width, double height, Cursor cursorType,
                                                      SelectionWindow.SelectionModifyDirection modifyDirection)
        {
            // Only packs the values into a new ModifyRectangle. Nothing here clips the rectangle
            // against the screen or the frame.
            return new SelectionWindow.ModifyRectangle
                                     {
                                         Area =
                                             new Rect(left, top, width, height),
                                         Cursor =
                                             cursorType,
                                         Direction = modifyDirection
                                     };
        }

        #endregion
    }
}
