/*
 * Supplies screen geometry as rectangles: the primary screen, plus the bounds and working areas of
 * every screen.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CaptureDotNet.RecorderUI
{
    public interface IScreenRectanglesRetriever
    {
        Rectangle GetPrimaryScreenRectangle();

        IEnumerable<Rectangle> GetScreensBounds();

        IEnumerable<Rectangle> GetScreensWorkingAreas();
    }
}
