using System;
using System.Windows;
using System.Windows.Forms;
using CaptureDotNet;
using ObsaDex.Win32;
using Rectangle = System.Drawing.Rectangle;

namespace ObsaDex.WinForms
{
    /// <summary>
    /// An edge of a screen's working area and the point on it (screen pixels) where a panel docks.
    /// </summary>
    public struct DockPosition
    {
        public DockPosition(DockSite edge, Point absolutePosition)
        {
            Edge = edge;
            AbsolutePosition = absolutePosition;
        }

        public DockSite Edge { get; }

        public Point AbsolutePosition { get; }
    }

    /// <summary>
    /// Places a docked panel on the screen edges. Positions are screen pixels; a relative position
    /// is a fraction of its screen's working area, so it survives resolution changes.
    /// </summary>
    public static class DockManager
    {
        /// <summary>
        /// A stale screen index (the screen was removed) falls back to the primary screen.
        /// </summary>
        public static Point RelativePositionToAbsolutePosition(Point relativePosition, uint screenIndex)
        {
            Screen[] screens = Screen.AllScreens;
            Screen screen = screenIndex < screens.Length ? screens[screenIndex] : Screen.PrimaryScreen;
            return RelativeToAbsolute(relativePosition, screen.WorkingArea);
        }

        public static void AbsolutePositionToRelativePosition(Point absolutePosition, out Point relativePosition, out uint screenIndex)
        {
            Screen screen = ScreenAt(absolutePosition);
            screenIndex = ScreenHelper.GetScreenIndexFromScreen(screen);
            relativePosition = AbsoluteToRelative(absolutePosition, screen.WorkingArea);
        }

        /// <summary>
        /// The edge nearest to the point moved by the offset, on the screen under that point.
        /// </summary>
        public static DockPosition GetDockPositionFromAbsolutePosition(Point absolutePosition, Point offset)
        {
            var point = new Point(absolutePosition.X + offset.X, absolutePosition.Y + offset.Y);
            return DockToNearestEdge(point, ScreenAt(point).WorkingArea);
        }

        /// <summary>
        /// Moves the top-left so that the client rect (pixels, relative to it) lies on the screen's
        /// working area.
        /// </summary>
        public static void EnsureWindowOnScreen(ref Point topLeft, Rect clientRect, Screen screen)
        {
            topLeft = KeepOnArea(topLeft, clientRect, screen.WorkingArea);
        }

        public static Point RelativeToAbsolute(Point relativePosition, Rectangle area)
        {
            return new Point(area.Left + relativePosition.X * area.Width, area.Top + relativePosition.Y * area.Height);
        }

        public static Point AbsoluteToRelative(Point absolutePosition, Rectangle area)
        {
            return new Point((absolutePosition.X - area.Left) / area.Width, (absolutePosition.Y - area.Top) / area.Height);
        }

        /// <summary>
        /// The point is first brought onto the area; then the nearest of the top, left and right
        /// edges wins (in that order on a tie). Docking at the bottom is disabled: the bottom is
        /// kept free for the other capture program's docked window.
        /// </summary>
        public static DockPosition DockToNearestEdge(Point point, Rectangle area)
        {
            double x = Math.Max(area.Left, Math.Min(point.X, area.Right - 1));
            double y = Math.Max(area.Top, Math.Min(point.Y, area.Bottom - 1));
            double toTop = y - area.Top;
            double toLeft = x - area.Left;
            double toRight = area.Right - 1 - x;

            if (toTop <= toLeft && toTop <= toRight)
                return new DockPosition(DockSite.Top, new Point(x, area.Top));
            if (toLeft <= toRight)
                return new DockPosition(DockSite.Left, new Point(area.Left, y));
            return new DockPosition(DockSite.Right, new Point(area.Right - 1, y));
        }

        /// <summary>
        /// A client rect larger than the area stays aligned to the area's left or top.
        /// </summary>
        public static Point KeepOnArea(Point topLeft, Rect clientRect, Rectangle area)
        {
            double x = Math.Max(area.Left - clientRect.Left, Math.Min(topLeft.X, area.Right - clientRect.Right));
            double y = Math.Max(area.Top - clientRect.Top, Math.Min(topLeft.Y, area.Bottom - clientRect.Bottom));
            return new Point(x, y);
        }

        private static Screen ScreenAt(Point point)
        {
            return Screen.FromPoint(new System.Drawing.Point((int)Math.Floor(point.X), (int)Math.Floor(point.Y)));
        }
    }
}
