/*
 * Borderless window drawn around the recording area, driven by a VideoRecorderFrameVm held as its
 * DataContext. The window closes itself when the view model raises CloseEvent. ShowAround only
 * passes the area and visibility to the view model. Once loaded, the window blocks the system menu
 * and Alt+F4, then gives itself a window region with a hole over the recording area. OnClosing
 * detaches from the view model.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using SnagitCommonDotNet.Utilities;
using ObsaDex.Win32Interop;
using CaptureDotNet.RecorderUI;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace CaptureDotNet.VideoRecorderUI.Frame
{
    /// <summary>
    ///     Interaction logic for VideoRecorderFrame.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "This will be refactored when safe.")]
    public partial class VideoRecorderFrame : Window, IRecordingWindow
    {
        #region Constructors

        public VideoRecorderFrame(VideoRecorderFrameVm videoRecordingFrameVm)
        {
            // DataContext must be set before the next line, because RecordingFrame is read back
            // from it; a null view model fails there.
            DataContext = videoRecordingFrameVm;
            RecordingFrame.CloseEvent += Close;

            InitializeComponent();
        }
        #endregion

        #region Public Properties
        public VideoRecorderFrameVm RecordingFrame => DataContext as VideoRecorderFrameVm;
        #endregion

        #region Methods

        /// <summary>
        /// Frames the area (in WPF units) and shows the frame.
        /// </summary>
        public void ShowAround(Rect area)
        {
            RecordingFrame.VideoRecorderBoundaries.RecordingAreaScaled = area;
            RecordingFrame.Visible = true;
        }

        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            PreventSystemCommandsHelper.PreventSystemMenuAndAltF4Closing(this);
            CutOutRecordingAreaFromOpaqueWindow();
        }

        private void CutOutRecordingAreaFromOpaqueWindow()
        {
            var helper = new WindowInteropHelper(this);

            // Window regions are in device pixels, so WPF sizes are scaled up; an 800-unit width
            // at 150% scaling becomes 1200 pixels.
            IntPtr wholeWindow = GDI32.CreateRectRgn(0, 0, (int)ScaleUI.UpScaleX(ActualWidth),
                (int)ScaleUI.UpScaleY(ActualHeight));

            // The rectangle is taken relative to the frame's own origin and then scaled to pixels,
            // matching the coordinate space of the whole-window region.
            var recordingAreaRect = VideoRecorderBoundariesHelper.RecordingAreaRelativeToCompleteFrame(RecordingFrame.VideoRecorderBoundaries);
            ScaleUI.TranslateUpScaleRect(ref recordingAreaRect);
            IntPtr recordingArea = GDI32.CreateRectRgn((int)recordingAreaRect.Left, (int)recordingAreaRect.Top,
                (int)recordingAreaRect.Right, (int)recordingAreaRect.Bottom);

            IntPtr dest = GDI32.CreateRectRgn(0, 0, 0, 0);
            // Because the recording rectangle lies inside the window, the XOR leaves the window
            // minus that rectangle, so the captured area shows through.
            GDI32.CombineRgn(dest, wholeWindow, recordingArea, GDI32.CombineRgnStyles.RGN_XOR);
            // After this call the system owns the destination region, so only the two source
            // regions are deleted below.
            User32.SetWindowRgn(helper.Handle, dest, true);

            GDI32.DeleteObject(wholeWindow);
            GDI32.DeleteObject(recordingArea);
        }

        #endregion
        protected override void OnClosing(CancelEventArgs e)
        {
            // Removing the handler stops the view model's event from keeping a reference to this
            // window.
            RecordingFrame.CloseEvent -= Close;
            DataContext = null;
        }
    }

}
