/*
 * Wraps Windows Forms Screen queries behind IScreenRectanglesRetriever, returning the primary
 * screen's working area and every screen's bounds or working area.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CaptureDotNet.RecorderUI;

namespace CaptureDotNet.RecorderUI.HUD
{
    public class ScreenRectanglesRetriever : IScreenRectanglesRetriever
    {
        public Rectangle GetPrimaryScreenRectangle()
        {
            // Working area leaves out the taskbar and docked toolbars, unlike Bounds.
            return Screen.PrimaryScreen.WorkingArea;
        }

        public IEnumerable<Rectangle> GetScreensBounds()
        {
            return Screen.AllScreens.Select(screen => screen.Bounds);
        }

        public IEnumerable<Rectangle> GetScreensWorkingAreas()
        {
            return Screen.AllScreens.Select(screen => screen.WorkingArea);
        }
    }
}
