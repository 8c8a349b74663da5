/*
 * Computes the HUD's top-left corner for a given HUD size next to a frame. The size and frame are
 * scaled up before GetIdealPosition places the HUD, and the resulting point is scaled back down.
 */
using System.Windows;
using SnagitCommonDotNet.Utilities;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    public static class VideoRecorderHUDPosition
    {
        public static Point Calculate(Size hudSize, Rect frame)
        {
            Size scaledHudSize = ScaleUI.UpScaleSize(hudSize);
            ScaleUI.TranslateUpScaleRect(ref frame);

            Point position = SnagitCommonDotNet.Utilities.UtilityMethods.GetIdealPosition(frame, scaledHudSize, 0d, out _);
            ScaleUI.DownScalePoint(ref position);

            return position;
        }
    }
}
