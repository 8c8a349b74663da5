namespace CaptureDotNet.RecorderUI.ScreenDraw.Cursor
{
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Bitmap = System.Drawing.Bitmap;
    using SnagitCommonDotNet.Utilities;

    /// <summary>
    /// Converter for converting a ScreenDrawTool to a cursor
    /// </summary>
    internal class ScreenDrawToolToCursorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert two inputs to a cursor. Input 0 is the ScreenDrawTool and Input 1 is step value
        /// </summary>
        /// <param name="values">Values to use to convert</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>A Cursor</returns>
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            /*
            In order to successfully apply cursors to the overlay window, the cursor needs to be .cur and 32 x 32 (4,096 bytes)
            Currently, we are saving the drawing to an ICO file, which is not handled well when the size is anything other than 32x32, 
            so the current resulting cursor is always a 32x32 pixel image on a transparent background
            */
            if (values == null || values.Length != 2 || !(values[0] is ScreenDrawTool) || !(values[1] is int))
            {
                // Returning UnsetValue rather than null lets the binding use its fallback value
                // when the inputs are missing or of the wrong type.
                return DependencyProperty.UnsetValue;
            }

            // Get the tool and the step value
            var tool = (ScreenDrawTool)values[0];
            var stepValue = (int)values[1];

            // Set up cursor to be rendered
            var newCursor = new ScreenDrawCursor 
            {
                ActiveTool = tool, 
                StepValue = stepValue.ToString()
            };

            // The cursor control is never part of a visual tree, so it must be measured and
            // arranged by hand; otherwise RenderTargetBitmap renders an empty 32 x 32 image.
            newCursor.Measure(new Size(32, 32));
            newCursor.Arrange(new Rect(new Size(32, 32)));

            // Render to a RenderTargetBitmap
            var renderTarget = new RenderTargetBitmap(32, 32, StandardValues.StandardDpiX, StandardValues.StandardDpiY, System.Windows.Media.PixelFormats.Pbgra32);

            renderTarget.Render(newCursor);

            // Save bitmap as .gif (cursor doesn't have a BitMapEncoder) 

            // Create GifBitmapEncoder
            var gif = new GifBitmapEncoder();

            // Add render target bitmap to encoder frame
            gif.Frames.Add(BitmapFrame.Create(renderTarget));

            // Save gif to memory stream
            using (var ms = new MemoryStream())
            {
                // The WPF bitmap is encoded to GIF only so that System.Drawing can read it back as
                // a Bitmap and produce an HICON from it.
                gif.Save(ms);

                // convert to Bitmap
                var bitmap = new Bitmap(ms);

                // convert to .ico
                using (var msIco = new MemoryStream())
                {
                    // GetHicon creates a native icon that the Icon wrapper does not own, so the
                    // handle is destroyed here once saved, along with the bitmap and the wrapper.
                    var iconHandle = bitmap.GetHicon();
                    bitmap.Dispose();
                    using (var icon = System.Drawing.Icon.FromHandle(iconHandle))
                    {
                        icon.Save(msIco);
                    }
                    Utils.NativeMethods.DestroyIcon(iconHandle);

                    // This patches the icon header into a cursor header: the word at offset 2 is
                    // the resource type, which becomes 2 (cursor) instead of 1 (icon).
                    msIco.Seek(2, SeekOrigin.Begin);
                    msIco.WriteByte(2);
                    // Offsets 10 and 12 are the hotspot X and Y fields of the first directory
                    // entry in a cursor file, so both coordinates become 9.
                    msIco.Seek(10, SeekOrigin.Begin);
                    msIco.WriteByte(9);
                    msIco.Seek(12, SeekOrigin.Begin);
                    msIco.WriteByte(9);
                    // The Cursor constructor reads from the stream's current position, so the
                    // stream must be rewound after the header patches.
                    msIco.Seek(0, SeekOrigin.Begin);

                    return new Cursor(msIco);
                }
            }
        }

        /// <summary>
        /// Convert back is not supported
        /// </summary>
        /// <param name="value">N/A</param>
        /// <param name="targetTypes">N/A</param>
        /// <param name="parameter">N/A</param>
        /// <param name="culture">N/A</param>
        /// <returns>N/A</returns>
        /// <exception cref="System.NotSupportedException">Not supported</exception>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
