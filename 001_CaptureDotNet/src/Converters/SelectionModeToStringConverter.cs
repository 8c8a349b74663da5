/*
 * Turns a capture's selection mode into a localized display label for one-way WPF bindings. The
 * single-value path reads a whole CaptureSettings object, so it can refine two modes from their
 * settings: a region with a region selection type becomes the fixed-region label, and a clipboard
 * source that listens gets its own label. The multi-value path receives the mode and the region
 * settings as separate bound values and applies only the region refinement. Both paths fall back
 * to the mode's own text when no label matches.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CaptureDotNet.CaptureWindow;
using CaptureDotNet.DataViewModel;
using SnagitCommonDotNetRes;

namespace CaptureDotNet.Converters
{
    /// <summary>
    /// Implements both converter interfaces so one instance can serve single and multi bindings.
    /// </summary>
    internal class SelectionModeToStringConverter : IValueConverter, IMultiValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Any other input, null included, yields null, so the target shows nothing instead of
            // throwing.
            if (!(value is CaptureSettings captureSettings))
            {
                return null;
            }

            var selectionMode = captureSettings.SelectionMode;
            switch (selectionMode)
            {
                case SelectionMode.SelectionModeRegion:
                {
                    // The fixed-region label needs region settings whose type is anything but
                    // None; missing or other settings fall back to the plain region label.
                    if (captureSettings.SelectionSettings is SelectionSettingsRegion selectionSettingsRegion &&
                        selectionSettingsRegion.RegionSelectionType != RegionSelectionType.None)
                    {
                        return Resources.SelectionModeFixedRegion;
                    }

                    return Resources.SelectionModeRegion;
                }
                case SelectionMode.SelectionModeWindow:
                    return Resources.SelectionModeWindow;
                case SelectionMode.SelectionModeFreehand:
                    return Resources.SelectionModeFreehand;
                case SelectionMode.SelectionModeScrollingWindow:
                    return Resources.SelectionModeScrollingWindow;
                case SelectionMode.SelectionModePanoramic:
                    return Resources.SelectionModePanoramic;
                case SelectionMode.SelectionModeOcr:
                    return Resources.SelectionModeOcr;
                case SelectionMode.SelectionModeStepCapture:
                    return Resources.SelectionModeStepCapture;
                case SelectionMode.SelectionModeMenu:
                    return Resources.SelectionModeMenu;
                case SelectionMode.SelectionModeMultipleArea:
                    return Resources.SelectionModeMultipleArea;
                case SelectionMode.SelectionModeFullscreen:
                    return Resources.SelectionModeFullscreen;
                case SelectionMode.SelectionModeFile:
                    return Resources.SelectionModeFile;
                case SelectionMode.SelectionModeClipboard:
                    // Missing clipboard settings count as not listening, so null gives the plain
                    // clipboard label.
                    return captureSettings.SelectionSettingsClipboard?.ListenToClipboard ?? false
                        ? Resources.SelectionModeListenToClipboard
                        : Resources.SelectionModeClipboard;
                case SelectionMode.SelectionModeObject:
                    return Resources.SelectionModeObject;
                default:
                    // Unlisted modes display their enum member name, unlocalized.
                    return selectionMode.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels can't be mapped back to modes, so the converter is one-way only.
            throw new NotSupportedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a null mode returns null; values itself must be non-null and non-empty.
            if (values[0] == null)
            {
                return null;
            }

            // Parsing the text lets the mode arrive either as the enum or as its name string; the
            // parse is case-sensitive, and a numeric string also parses, e.g. an undefined number
            // matches no case and drops to the raw text below.
            if (Enum.TryParse(values[0].ToString(), out SelectionMode selectionMode))
            {
                switch (selectionMode)
                {
                    case SelectionMode.SelectionModeRegion:
                    {
                        // The region settings come from the second bound value, which must exist
                        // when the mode is region.
                        if (values[1] is SelectionSettingsRegion selectionSettingsRegion &&
                            selectionSettingsRegion.RegionSelectionType != RegionSelectionType.None)
                        {
                            return Resources.SelectionModeFixedRegion;
                        }

                        return Resources.SelectionModeRegion;
                    }
                    case SelectionMode.SelectionModeWindow:
                        return Resources.SelectionModeWindow;
                    case SelectionMode.SelectionModeFreehand:
                        return Resources.SelectionModeFreehand;
                    case SelectionMode.SelectionModeScrollingWindow:
                        return Resources.SelectionModeScrollingWindow;
                    case SelectionMode.SelectionModePanoramic:
                        return Resources.SelectionModePanoramic;
                    case SelectionMode.SelectionModeOcr:
                        return Resources.SelectionModeOcr;
                    case SelectionMode.SelectionModeStepCapture:
                        return Resources.SelectionModeStepCapture;
                    case SelectionMode.SelectionModeMenu:
                        return Resources.SelectionModeMenu;
                    case SelectionMode.SelectionModeMultipleArea:
                        return Resources.SelectionModeMultipleArea;
                    case SelectionMode.SelectionModeFullscreen:
                        return Resources.SelectionModeFullscreen;
                    case SelectionMode.SelectionModeFile:
                        return Resources.SelectionModeFile;
                    case SelectionMode.SelectionModeClipboard:
                        // No clipboard settings reach this path, so the listening label is never
                        // chosen here.
                        return Resources.SelectionModeClipboard;
                    case SelectionMode.SelectionModeObject:
                        return Resources.SelectionModeObject;
                }
            }

            // Unparsable text and unlabelled modes both return the first value's text unchanged.
            return values[0].ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way, as in the single-value ConvertBack.
            throw new NotSupportedException();
        }
    }
}
