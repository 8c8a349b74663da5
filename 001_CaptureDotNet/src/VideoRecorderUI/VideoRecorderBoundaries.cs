/*
 * Derives the recorder frame's layout from one stored recording rectangle. VideoRecorderBoundaries
 * stores the area and raises RecordingAreaChanged on each assignment. It rebuilds every derived
 * rectangle on each read from RecordingAreaScaled. VideoRecorderBoundariesHelper cuts the four
 * border bands from those rectangles, either in the same coordinates or shifted so that
 * CompleteFrame's top-left corner is the origin. The examples below use a scaled area of
 * (100,50,200,100).
 */
#region Using directives

using System.Windows;
using SnagitCommonDotNet.Utilities;

#endregion

namespace CaptureDotNet.VideoRecorderUI
{
    public class VideoRecorderBoundaries
    {
        public delegate void RecordingAreaChangedEventHandler();

        /// <summary>
        /// This is the size in pixels of the frame bounding box.
        /// </summary>
        public double FrameWidth
        {
            // Fixed at 4. It is both the amount by which the scaled area grows to form the frame
            // and the thickness of the top and bottom bands.
            get { return 4; }
        }

        /// <summary>
        /// This is the width of the Sprocket box.
        /// </summary>
        public double SprocketWidth
        {
            get { return 16; }
        }

        /// <summary>
        /// The remainder of this class expresses the layout of the Video Recorder.
        /// </summary>
        public virtual Rect RecordingArea
        {
            get { return _recordingArea; }
            set
            {
                // The event fires on every assignment, even one that stores an equal value, and
                // also when RecordingAreaScaled is set.
                _recordingArea = value;

                if (RecordingAreaChanged != null)
                    RecordingAreaChanged();
            }
        }

        public Rect RecordingAreaScaled
        {
            // Each read passes the stored area through ScaleUI.TranslateDownScaleRectangle. Every
            // layout rectangle below is built from this result, not from RecordingArea.
            get { return ScaleUI.TranslateDownScaleRectangle(_recordingArea); }
            set
            {
                var rect = value;
                // Rect is a struct, so the up-scale by reference changes only this local copy.
                // Storing the copy through RecordingArea raises RecordingAreaChanged.
                ScaleUI.TranslateUpScaleRect(ref rect);
                RecordingArea = rect;
            }
        }

        public Rect CompleteFrame
        {
            get
            {
                // Starts at the left sprocket and widens by the frame and the right sprocket,
                // giving (80,46,240,108) in the example.
                var rect = LeftSprocket;
                rect.Width = rect.Width + RecordingAreaFrame.Width + RightSprocket.Width;
                return rect;
            }
        }

        public Rect LeftSprocket
        {
            get
            {
                // A frame of (96,46,208,108) gives (80,46,16,108). The strip has the frame's top
                // and height and ends where the frame begins.
                var rect = RecordingAreaFrame;
                rect.X = rect.X - SprocketWidth;
                rect.Width = SprocketWidth;
                return rect;
            }
        }

        public Rect RightSprocket
        {
            get
            {
                // Begins at the frame's right edge: (304,46,16,108) in the example.
                var rect = RecordingAreaFrame;
                rect.X = rect.Right;
                rect.Width = SprocketWidth;
                return rect;
            }
        }

        public Rect RecordingAreaFrame
        {
            get
            {
                // Inflate grows each side by FrameWidth, so (100,50,200,100) becomes
                // (96,46,208,108).
                var rect = RecordingAreaScaled;
                rect.Inflate(FrameWidth, FrameWidth);
                return rect;
            }
        }

        public event RecordingAreaChangedEventHandler RecordingAreaChanged;
        private Rect _recordingArea;
    }

    /// <summary>
    /// The remainder of this class expresses the layout of the Video Recorder.  
    /// </summary>
    public static class VideoRecorderBoundariesHelper
    {
        public static Rect RecordingAreaRelativeToCompleteFrame(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            // Offsets from CompleteFrame's top-left corner. With CompleteFrame at (80,46,240,108),
            // the area maps to (20,4,200,100).
            return new Rect(videoRecorderBoundaries.RecordingAreaScaled.Left - videoRecorderBoundaries.CompleteFrame.Left,
                videoRecorderBoundaries.RecordingAreaScaled.Top - videoRecorderBoundaries.CompleteFrame.Top,
                videoRecorderBoundaries.RecordingAreaScaled.Width,
                videoRecorderBoundaries.RecordingAreaScaled.Height);
        }

        public static Rect BottomBoundaryAbsolute(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.LeftSprocket;
            // Spans the full CompleteFrame width just below the scaled area: (80,150,240,4) in the
            // example.
            return new Rect(sprocket.Left, videoRecorderBoundaries.RecordingAreaScaled.Bottom,
                videoRecorderBoundaries.CompleteFrame.Width, videoRecorderBoundaries.FrameWidth);
        }

        public static Rect BottomBoundaryRelativeToCompleteFrame(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.LeftSprocket;
            // The height runs from the scaled area's bottom to CompleteFrame's bottom. That equals
            // FrameWidth, because the sprockets share the frame's height. The example gives
            // (0,104,240,4).
            return new Rect(sprocket.Left - videoRecorderBoundaries.CompleteFrame.Left,
                videoRecorderBoundaries.RecordingAreaScaled.Bottom - videoRecorderBoundaries.CompleteFrame.Top,
                videoRecorderBoundaries.CompleteFrame.Width,
                videoRecorderBoundaries.CompleteFrame.Bottom - videoRecorderBoundaries.RecordingAreaScaled.Bottom);
        }

        public static Rect LeftBoundaryAbsolute(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.LeftSprocket;
            // Covers the left sprocket plus the frame border beside it, at full frame height:
            // (80,46,20,108).
            return new Rect(sprocket.Left, videoRecorderBoundaries.LeftSprocket.Top,
                videoRecorderBoundaries.LeftSprocket.Width + videoRecorderBoundaries.FrameWidth,
                videoRecorderBoundaries.LeftSprocket.Height);
        }

        public static Rect LeftBoundaryRelativetoCompleteFrame(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.LeftSprocket;
            // The left sprocket starts the complete frame, so X is 0 and the band covers the
            // sprocket and the frame border on its right.
            return new Rect(sprocket.Left - videoRecorderBoundaries.CompleteFrame.Left,
                videoRecorderBoundaries.LeftSprocket.Top-videoRecorderBoundaries.CompleteFrame.Top,
                videoRecorderBoundaries.LeftSprocket.Width + videoRecorderBoundaries.FrameWidth,
                videoRecorderBoundaries.LeftSprocket.Height);
        }

        public static Rect RightBoundaryAbsolute(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.RightSprocket;
            // Steps back FrameWidth from the right sprocket so that the band includes the right
            // frame border: (300,46,20,108).
            return new Rect(sprocket.Left - videoRecorderBoundaries.FrameWidth, videoRecorderBoundaries.RightSprocket.Top,
                videoRecorderBoundaries.RightSprocket.Width + videoRecorderBoundaries.FrameWidth,
                videoRecorderBoundaries.RightSprocket.Height);
        }

        public static Rect RightBoundaryRelativeToCompleteFrame(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var recordingArea = videoRecorderBoundaries.RecordingAreaScaled;
            // The scaled area's right edge equals the right sprocket's left edge minus FrameWidth.
            // The band therefore matches RightBoundaryAbsolute shifted by CompleteFrame's origin:
            // (220,0,20,108).
            return new Rect(recordingArea.Right - videoRecorderBoundaries.CompleteFrame.Left,
                videoRecorderBoundaries.RightSprocket.Top - videoRecorderBoundaries.CompleteFrame.Top,
                videoRecorderBoundaries.RightSprocket.Width + videoRecorderBoundaries.FrameWidth,
                videoRecorderBoundaries.RightSprocket.Height);
        }

        public static Rect TopBoundaryAbsolute(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.LeftSprocket;
            return new Rect(sprocket.Left, videoRecorderBoundaries.LeftSprocket.Top,
                videoRecorderBoundaries.CompleteFrame.Width, videoRecorderBoundaries.FrameWidth);
        }

        public static Rect TopBoundaryRelativeToCompleteFrame(VideoRecorderBoundaries videoRecorderBoundaries)
        {
            var sprocket = videoRecorderBoundaries.LeftSprocket;
            // The height is the gap from CompleteFrame's top down to the scaled area, which equals
            // FrameWidth. The example gives (0,0,240,4).
            return new Rect(sprocket.Left - videoRecorderBoundaries.CompleteFrame.Left,
                videoRecorderBoundaries.LeftSprocket.Top-videoRecorderBoundaries.CompleteFrame.Top,
                videoRecorderBoundaries.CompleteFrame.Width,
                videoRecorderBoundaries.RecordingAreaScaled.Top - videoRecorderBoundaries.CompleteFrame.Top);
        }
    }
}
