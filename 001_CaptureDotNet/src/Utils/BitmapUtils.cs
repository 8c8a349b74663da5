using System.Drawing;
using System.Drawing.Imaging;

namespace CaptureDotNet.Utils
{
    internal static class BitmapUtils
    {
        /// <summary>
        /// This function will adjust a bitmap to the brightness level given by the parameter
        /// The parameter must be within -1 (minimum brightness) and 1 (full brightness)
        /// </summary>
        /// <param name="img">The bitmap to be processed</param>
        /// <param name="factor">The amount of brightness adjustment</param>
        /// <returns></returns>
        public static Bitmap AdjustBrightnessOfBitmap(Bitmap img, float factor)
        {
            // Each colour channel is multiplied by factor. 1 leaves colours unchanged, 0.5 halves
            // them, and 0 or less gives black. The alpha output is 0.1·a + 1, which clamps to
            // fully opaque.
            float[][] nArray =
                {
                    new[] {factor, 0, 0, 0, 0}, 
                    new[] {0, factor, 0, 0, 0}, 
                    new[] {0, 0, factor, 0, 0}, 
                    new[] {0, 0, 0, (float) 0.1, 0}, 
                    new float[] { 0, 0, 0, 1, 1 }
                };

            var cm = new ColorMatrix(nArray);

            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(cm);

            // The image is drawn onto itself, so the same Bitmap is changed in place and returned.
            using (var g = Graphics.FromImage(img))
            {
                g.DrawImage(img, new System.Drawing.Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attributes);
                attributes.Dispose();
            }

            return img;
        }
    }
}
