/*
 * Shows a draggable capture window, sizes it to its project title, and places it at a remembered
 * spot kept under a key in the current user's registry. A position is stored as a screen index
 * plus fractions of that screen's working area. ShowWindow sets the width before it loads the
 * position, so the on-screen clamp uses the final width. When a drag ends, the top-left corner is
 * turned back into relative form, saved, and then clamped onto its screen. The view model is the
 * data context, and its Visibility keeps the window hidden until ShowWindow runs.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using ObsaDex.Win32;

namespace CaptureDotNet.ProtocolCapture
{
    /// <summary>
    /// Interaction logic for ProtocolCaptureWindow.xaml
    /// </summary>
    public partial class ProtocolCaptureWindow : Window
    {
        private ProtocolCaptureViewModel ViewModel { get; set; }
        /// <summary>
        /// Subkey path under the current user's registry hive where the position values are read
        /// and written.
        /// </summary>
        private readonly string _registryPath;

        public ProtocolCaptureWindow(ProtocolCaptureViewModel viewModel, string snagitUserRegistryPath)
        {
            _registryPath = snagitUserRegistryPath;
            ViewModel = viewModel;
            this.DataContext = viewModel;
            // The window stays hidden through the bound Visibility until ShowWindow has sized and
            // placed it.
            ViewModel.Visibility = Visibility.Hidden;
            InitializeComponent();
        }

        public void ShowWindow()
        {
            // This step must come first, because LoadWindowPositionFromRegistry uses the width set
            // here to keep the right edge on screen.
            AdjustTitleToFitWindow();
            LoadWindowPositionFromRegistry();
            ViewModel.Visibility = Visibility.Visible;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove returns only after the mouse button is released, so DoneDragging sees the
            // dropped position.
            DragMove();
            DoneDragging();
        }

        private void DoneDragging()
        {
            // CreateSubKey opens the key or creates it, and a null result skips both saving and
            // repositioning.
            using (RegistryKey pluginKey = Registry.CurrentUser.CreateSubKey(_registryPath))
            {
                if (pluginKey == null)
                {
                    return;
                }

                Rect movingWindowRect = new Rect(Left, Top, Width, Height);
                // Only the top-left corner is used, and the screen that holds it decides which
                // monitor the window belongs to.
                System.Windows.Point dockPoint = new System.Windows.Point(Left, Top);
                uint newRelativeToScreenIndex;
                System.Windows.Point newRelativePosition;
                GetRelativePosition(dockPoint, out newRelativePosition, out newRelativeToScreenIndex);

                // The values are written before clamping, so they record the dropped corner rather
                // than the clamped one.
                RegistryHelper.SetIntValue(pluginKey, "ProtocolCaptureWindowScreenIndex", (int)newRelativeToScreenIndex);
                RegistryHelper.SetDoubleValue(pluginKey, "ProtocolCaptureWindowPositionX", newRelativePosition.X);
                RegistryHelper.SetDoubleValue(pluginKey, "ProtocolCaptureWindowPositionY", newRelativePosition.Y);

                System.Windows.Forms.Screen newScreen;
                try
                {
                    // If the saved index no longer matches a desktop screen, the window is clamped
                    // onto the primary screen.
                    newScreen = ObsaDex.Win32.ScreenHelper.DesktopScreenFromIndex(newRelativeToScreenIndex);
                }
                catch (ScreenHelper.OutOfDesktopBoundsException)
                {
                    newScreen = System.Windows.Forms.Screen.PrimaryScreen;
                }

                //Make sure the window is on the screen
                EnsureWindowOnScreen(ref dockPoint, movingWindowRect, newScreen);

                Left = dockPoint.X;
                Top = dockPoint.Y;
            }
        }

        private void LoadWindowPositionFromRegistry()
        {
            // The window is reset to the origin first, so an early return still leaves it at a
            // known place.
            Left = 0.0;
            Top = 0.0;
            using (RegistryKey pluginKey = Registry.CurrentUser.CreateSubKey(_registryPath))
            {
                if (pluginKey == null)
                {
                    return;
                }

                uint relativeToScreenIndex;
                double relativeLeft, relativeTop = 0.0;
                // The window's own saved index and fractions are tried first. If that index is
                // missing, the OneClick index is used, or the primary screen when it too is
                // missing. On that path only X is read and Y stays 0.0, the top edge. Missing
                // fractions default to 0.5 for X and 0.0 for Y.
                int tsoOverlayPositionScreenIndex = RegistryHelper.GetIntValue(pluginKey, "ProtocolCaptureWindowScreenIndex", -1);
                if (tsoOverlayPositionScreenIndex > -1)
                {
                    relativeToScreenIndex = (uint)tsoOverlayPositionScreenIndex;
                    relativeLeft = RegistryHelper.GetDoubleValue(pluginKey, "ProtocolCaptureWindowPositionX", 0.5);
                    relativeTop = RegistryHelper.GetDoubleValue(pluginKey, "ProtocolCaptureWindowPositionY", 0.0);
                }
                else
                {
                    tsoOverlayPositionScreenIndex = RegistryHelper.GetIntValue(pluginKey, "OneClickRelativeToScreenIndex", -1);
                    if (tsoOverlayPositionScreenIndex == -1)
                    {
                        relativeToScreenIndex = ObsaDex.Win32.ScreenHelper.GetScreenIndexFromScreen(System.Windows.Forms.Screen.PrimaryScreen);
                    }
                    else
                    {
                        relativeToScreenIndex = (uint)tsoOverlayPositionScreenIndex;
                    }
                    relativeLeft = RegistryHelper.GetDoubleValue(pluginKey, "OneClickRelativePositionX", 0.5);
                }

                System.Windows.Forms.Screen origScreen;
                try
                {
                    origScreen = ObsaDex.Win32.ScreenHelper.DesktopScreenFromIndex(relativeToScreenIndex);
                }
                catch (ScreenHelper.OutOfDesktopBoundsException)
                {
                    origScreen = System.Windows.Forms.Screen.PrimaryScreen;
                    // The index is recomputed so the value saved below matches the screen actually
                    // used.
                    relativeToScreenIndex = ObsaDex.Win32.ScreenHelper.GetScreenIndexFromScreen(origScreen);
                }

                System.Drawing.Rectangle prescaledWorkingArea = origScreen.WorkingArea;
                // An empty working area falls back to the screen's full bounds.
                if (prescaledWorkingArea.Width < 1 || prescaledWorkingArea.Height < 1)
                {
                    prescaledWorkingArea = origScreen.Bounds;
                }

                // Width and height are reduced by 1, so a fraction of 1.0 lands on the last pixel.
                // For example, a 1920-wide area at Left 0 with relativeLeft 0.5 gives X = 0 + 0.5
                // × 1919 = 959.5.
                Rect workingArea = new Rect(prescaledWorkingArea.Left, prescaledWorkingArea.Top, prescaledWorkingArea.Width - 1, prescaledWorkingArea.Height - 1);
                System.Windows.Point windowPosition = new System.Windows.Point(workingArea.Left + relativeLeft * workingArea.Width, workingArea.Top + relativeTop * workingArea.Height);
                // Left and Top are 0 at this point, and the clamp uses only this rectangle's width
                // and height.
                Rect movingWindowRect = new Rect(Left, Top, Width, Height);

                //Move the window inside the screen limits
                EnsureWindowOnScreen(ref windowPosition, movingWindowRect, origScreen);

                Left = windowPosition.X;
                Top = windowPosition.Y;

                // Writing the values back means later loads take the first branch, even when the
                // values came from the OneClick keys or the defaults.
                RegistryHelper.SetIntValue(pluginKey, "ProtocolCaptureWindowScreenIndex", (int)relativeToScreenIndex);
                RegistryHelper.SetDoubleValue(pluginKey, "ProtocolCaptureWindowPositionX", relativeLeft);
                RegistryHelper.SetDoubleValue(pluginKey, "ProtocolCaptureWindowPositionY", relativeTop);
            }
        }

        private void AdjustTitleToFitWindow()
        {
            // The title width is measured in pixels with this font, which is disposed at the end
            // of the method.
            System.Drawing.Font font = new System.Drawing.Font("Proxima Nova Lt", 14);
            double textWidth = System.Windows.Forms.TextRenderer.MeasureText(ViewModel.ProjectTitle, font).Width;
            
            //Using max width/min width to stretch the window
            Width = MinWidth;
            // A title wider than MaxWidth loses three characters at a time until it fits, gets
            // "..." added and uses MaxWidth. A title between MinWidth and MaxWidth sets the width
            // to the text width, and otherwise MinWidth stays. The shortened title goes to the
            // view model, so the bound text changes as well.
            if (textWidth > MaxWidth)
            {
                string titleMinusLastThree = ViewModel.ProjectTitle;
                while (textWidth > MaxWidth)
                {
                    titleMinusLastThree = titleMinusLastThree.Remove(titleMinusLastThree.Length - 3, 3);
                    textWidth = System.Windows.Forms.TextRenderer.MeasureText(titleMinusLastThree, font).Width;
                }
                ViewModel.ProjectTitle = titleMinusLastThree + "...";
                Width = MaxWidth;
            }
            else if (textWidth > MinWidth)
            {
                Width = textWidth;
            }
            font.Dispose();
        }

        /// <summary>
        /// Moves dockPoint in place so that a window of windRect's size lies inside the screen's
        /// working area, leaving 1 pixel of space on the edge it was pushed away from. Left and top
        /// are checked before right and bottom, so the right and bottom edges win when the window
        /// is too large. Example: area 0 to 1920, width 300, X 1700 gives a right edge of 2000 &gt;
        /// 1920, so X = 1920 − 300 − 1 = 1619.
        /// </summary>
        private static void EnsureWindowOnScreen(ref System.Windows.Point dockPoint, Rect windRect, System.Windows.Forms.Screen screen)
        {
            System.Drawing.Rectangle prescaledWorkingArea = screen.WorkingArea;
            Rect workingArea = new Rect(prescaledWorkingArea.Left, prescaledWorkingArea.Top,
                                            prescaledWorkingArea.Width, prescaledWorkingArea.Height);
            if (dockPoint.X < workingArea.Left)
            {
                dockPoint.X = workingArea.Left + 1;
            }
            
            double windRight = dockPoint.X + windRect.Width;
            double workRight = workingArea.Right;
            if (windRight > workRight)
            {
                dockPoint.X = (workingArea.Right) - windRect.Width - 1;
            }

            if (dockPoint.Y < workingArea.Top)
            {
                dockPoint.Y = workingArea.Top + 1;
            }

            double windBottom = dockPoint.Y + windRect.Height;
            double workBottom = workingArea.Bottom;
            if (windBottom > workBottom)
            {
                dockPoint.Y = ((workingArea.Bottom) - windRect.Height) - 1;
            }
        }

        private static void GetRelativePosition(System.Windows.Point absolutePosition, out System.Windows.Point relativePosition, out uint relativeToScreenIndex)
        {
            // The screen is chosen by the corner point, and Screen.FromPoint returns the nearest
            // screen when the point lies on none.
            System.Windows.Forms.Screen screenAtOverlayUpperLeftCorner = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)absolutePosition.X, (int)absolutePosition.Y));
            relativeToScreenIndex = ScreenHelper.GetScreenIndexFromScreen(screenAtOverlayUpperLeftCorner);

            System.Drawing.Rectangle prescaledWorkingArea = screenAtOverlayUpperLeftCorner.WorkingArea;
            Rect workingArea = new Rect(prescaledWorkingArea.Left, prescaledWorkingArea.Top,
                                            prescaledWorkingArea.Width - 1, prescaledWorkingArea.Height - 1);
            // This reverses the mapping in LoadWindowPositionFromRegistry, using the same shrunken
            // width and height. For example, X 959.5 on a 1920-wide area at Left 0 gives 959.5 /
            // 1919 = 0.5.
            relativePosition = new System.Windows.Point((absolutePosition.X - workingArea.Left) / workingArea.Width,
                                               (absolutePosition.Y - workingArea.Top) / workingArea.Height);
        }

    }

    /// <summary>
    /// The view model calls DoProtocolCapture through this interface whenever its capture command
    /// runs.
    /// </summary>
    public interface IProtocolCaptureController
    {
        void DoProtocolCapture();
    }
}
