/*
 * Derives, from the current rectangles of a RecorderBoundaries, the hit zones used to move and
 * resize the selection. The four boundaries are FrameWidth-thick strips along the edges of
 * RecordingAreaFrame. Each resize zone is one of these strips grown by ResizeMargin in every
 * direction, and the pan zone is the frame shrunk by that same margin. Each call re-reads the
 * properties, so the results follow the latest RecordingArea.
 */
using System.Windows;

namespace CaptureDotNet.RecorderUI
{
    public static class RecorderBoundariesHelper
    {
        public static Rect RecordingAreaRelativeToCompleteFrame(RecorderBoundaries recorderBoundaries)
        {
            // Offsets the scaled area by the frame's top-left corner, which lies FrameWidth above
            // and to the left of it, so the result is (1,1,width,height).
            return new Rect(recorderBoundaries.RecordingAreaScaled.Left - recorderBoundaries.RecordingAreaFrame.Left, 
                            recorderBoundaries.RecordingAreaScaled.Top - recorderBoundaries.RecordingAreaFrame.Top,
                            recorderBoundaries.RecordingAreaScaled.Width,
                            recorderBoundaries.RecordingAreaScaled.Height);
        }

        public static Rect BottomBoundaryAbsolute(RecorderBoundaries recorderBoundaries)
        {
            // With the frame (99,99,202,152) from a scaled area (100,100,200,150), the top is the
            // scaled Bottom of 250, giving (99,250,202,1), which is the frame's last row.
            return new Rect(recorderBoundaries.RecordingAreaFrame.Left, 
                            recorderBoundaries.RecordingAreaScaled.Bottom, 
                            recorderBoundaries.RecordingAreaFrame.Width,
                            recorderBoundaries.FrameWidth);
        }

        public static Rect LeftBoundaryAbsolute(RecorderBoundaries recorderBoundaries)
        {
            return new Rect(recorderBoundaries.RecordingAreaFrame.Left,
                            recorderBoundaries.RecordingAreaFrame.Top,
                            recorderBoundaries.FrameWidth,
                            recorderBoundaries.RecordingAreaFrame.Height);
        }

        public static Rect RightBoundaryAbsolute(RecorderBoundaries recorderBoundaries)
        {
            // The right strip starts FrameWidth inside the frame's right edge: 301 - 1 = 300 in
            // the example frame.
            return new Rect(recorderBoundaries.RecordingAreaFrame.Right - recorderBoundaries.FrameWidth,
                            recorderBoundaries.RecordingAreaFrame.Top,
                            recorderBoundaries.FrameWidth,
                            recorderBoundaries.RecordingAreaFrame.Height);
        }

        public static Rect TopBoundaryAbsolute(RecorderBoundaries recorderBoundaries)
        {
            return new Rect(recorderBoundaries.RecordingAreaFrame.Left,
                            recorderBoundaries.RecordingAreaFrame.Top,
                            recorderBoundaries.RecordingAreaFrame.Width,
                            recorderBoundaries.FrameWidth);
        }

        public static Rect PanRect(RecorderBoundaries recorderBoundaries)
        {
            Rect panRect = recorderBoundaries.RecordingAreaFrame;
            // Shrinks the frame by 5 per side, so (99,99,202,152) becomes (104,104,192,142). WPF
            // turns a rect whose width or height would go negative into Rect.Empty, which contains
            // no point.
            panRect.Inflate(-RecorderBoundaries.ResizeMargin, -RecorderBoundaries.ResizeMargin);
            return panRect;
        }

        public static Rect BottomResizeRect(RecorderBoundaries recorderBoundaries)
        {
            var rect = BottomBoundaryAbsolute(recorderBoundaries);
            // A 1-wide strip grows to 11 thick and 10 longer, so the bottom strip (99,250,202,1)
            // becomes (94,245,212,11).
            rect.Inflate(RecorderBoundaries.ResizeMargin, RecorderBoundaries.ResizeMargin);
            return rect;
        }

        public static Rect TopResizeRect(RecorderBoundaries recorderBoundaries)
        {
            var rect = TopBoundaryAbsolute(recorderBoundaries);
            rect.Inflate(RecorderBoundaries.ResizeMargin, RecorderBoundaries.ResizeMargin);
            return rect;
        }

        public static Rect LeftResizeRect(RecorderBoundaries recorderBoundaries)
        {
            var rect = LeftBoundaryAbsolute(recorderBoundaries);
            rect.Inflate(RecorderBoundaries.ResizeMargin, RecorderBoundaries.ResizeMargin);
            return rect;
        }

        public static Rect RightResizeRect(RecorderBoundaries recorderBoundaries)
        {
            var rect = RightBoundaryAbsolute(recorderBoundaries);
            rect.Inflate(RecorderBoundaries.ResizeMargin, RecorderBoundaries.ResizeMargin);
            return rect;
        }
    }

}
