/*
 * Builds one bounding box around all the screen rectangles it is given. It then clamps a window's
 * top-left point so that, where it fits, the whole window stays inside that box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using Point = System.Windows.Point;


namespace CaptureDotNet.VideoRecorderUI.SelectionWindow
{
    public class ScreenBoundsLogic
    {
        public ScreenBoundsLogic(IEnumerable<Rectangle> screenRects)
        {
            // These sentinels are replaced by the first rectangle. With no rectangles, the
            // sentinel values stay in place.
            _farthestLeft = Int32.MaxValue;
            _farthestRight = Int32.MinValue;
            _farthestTop = Int32.MaxValue;
            _farthestBottom = Int32.MinValue;

            UpdateBounds(screenRects);
        }

        private void UpdateBounds(IEnumerable<Rectangle> screenRects)
        {
            foreach (Rectangle screenRect in screenRects)
            {
                // This is a bounding box, so gaps between monitors of different sizes count as
                // inside it.
                _farthestLeft = Math.Min(_farthestLeft, screenRect.Left);
                _farthestTop = Math.Min(_farthestTop, screenRect.Top);
                _farthestRight = Math.Max(_farthestRight, screenRect.Right);
                _farthestBottom = Math.Max(_farthestBottom, screenRect.Bottom);
            }
        }

        public void LimitUpperLeftPointByAllBounds(ref Point point, double windowWidth, double windowHeight)
        {
            // The lower-right clamp runs last, so it wins. With bounds from 0 to 1920, a 2000-wide
            // window at x=0 becomes min(2000, 1920) - 2000 = -80.
            LimitUpperLeftByBounds(ref point);
            LimitLowerRightByBounds(ref point, windowWidth, windowHeight);
        }

        private void LimitUpperLeftByBounds(ref Point point)
        {
            point.X = Math.Max(point.X, _farthestLeft);
            point.Y = Math.Max(point.Y, _farthestTop);
        }

        private void LimitLowerRightByBounds(ref Point point, double width, double height)
        {
            // The window's far edge is clamped to the bound, and then the width is subtracted
            // back. For a right bound of 1920, width 800 and x 1500, this gives min(2300, 1920) -
            // 800 = 1120.
            point.X = Math.Min(point.X + width, _farthestRight) - width;
            point.Y = Math.Min(point.Y + height, _farthestBottom) - height;
        }

        private int _farthestLeft;
        private int _farthestRight;
        private int _farthestTop;
        private int _farthestBottom;
    }
}
