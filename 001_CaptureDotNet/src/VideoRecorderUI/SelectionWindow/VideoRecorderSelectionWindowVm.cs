/*
 * Selection-window view model that implements ISelectionManager, so the selection workers read and
 * change its boundaries, direction, tip state and current worker through it. The mouse commands
 * downscale each point and hand it to whichever worker is installed in SelectionWorker. Workers
 * replace themselves there, which switches behavior between idle and dragging. RestartSelection
 * captures the desktop, derives a gray copy and installs the idle worker; until it runs,
 * SelectionWorker is null and mouse input is ignored. Virtual screen dimensions are copied once at
 * construction and are used to keep the dimensions tip on screen.
 */
using System.Windows.Input;
using CaptureDotNet.Utils;
using CaptureDotNet.VideoRecorderUI.SelectionWindow.SelectionWorkers;
using SnagitCommonDotNet.Utilities;
using System;
using CaptureDotNet.VideoRecorderUI.HUD;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;
using RelayCommand = WPFCommonViewModel.Command.RelayCommand<object>;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow
{
	public class VideoRecorderSelectionWindowVm : RecorderWindowVm, ISelectionManager
	{
        public delegate void CloseEventHandler();
        public delegate void FrameReleaseEventHandler();
        /// <summary>
        /// Applied on both axes by CalculateDimensionsTipPosition, and also added to the tip size
        /// when deciding to flip the tip.
        /// </summary>
        protected readonly int DimensionsTipOffset = 5; // Offset of the selection tip from the cursor

        private CloseEventHandler _closeEvent;
        private RelayCommand _mouseLeftButtonDownCommand;
        private RelayCommand _mouseLeftButtonUpCommand;
        private RelayCommand _mouseMoveCommand;
        private bool _dimensionsTipVisible;
        private Cursor _cursor = Cursors.Arrow;
        private Point _dimensionsTipPosition = new Point();
        private BitmapSource _desktopImageSource; // The bitmap to show of the color desktop
        private BitmapSource _grayDesktopImageSource; // The bitmap to show of the gray desktop
        private FrameReleaseEventHandler _frameReleaseEvent;
        /// <summary>
        /// Used by RestartSelection to grab the desktop bitmap.
        /// </summary>
        protected Utils.IScreenCapturing ScreenCapturer = new Utils.ScreenCapturing();
        /// <summary>
        /// True until a left press lands inside the frame and outside the HUD. It is set back to
        /// true on release.
        /// </summary>
        private bool _stationaryFrame = true;
        private bool _visible;

        public VideoRecorderSelectionWindowVm(VideoRecorderBoundaries videoRecorderBoundaries)
            : base(videoRecorderBoundaries)
		{
            ScreenLeft = SystemParameters.VirtualScreenLeft;                // We want to maintain the initial dimensions across the render phase of this window
            ScreenTop = SystemParameters.VirtualScreenTop;
            ScreenWidth = SystemParameters.VirtualScreenWidth;
            ScreenHeight = SystemParameters.VirtualScreenHeight;

            // Negates the virtual screen origin. Example: with a monitor to the left of the
            // primary at VirtualScreenLeft = -1920, the offset X is +1920, which turns screen X
            // into an X measured from the virtual screen's left edge.
            VirtualScreenOffset = new Vector(-ScreenLeft, -ScreenTop);
        }

        /// <summary>
        /// The add and remove accessors swap the delegate with Interlocked.CompareExchange and
        /// retry if another thread changed it between the read and the swap, so a concurrent
        /// subscribe is not lost. Remove does nothing while there are no subscribers.
        /// </summary>
        public event CloseEventHandler CloseEvent
        {
            add
            {
                if (_closeEvent != null)
                {
                    CloseEventHandler localHandle;
                    CloseEventHandler oldHandle;
                    do
                    {
                        localHandle = _closeEvent;
                        CloseEventHandler newHandle = (CloseEventHandler)Delegate.Combine(localHandle, value);
                        oldHandle = System.Threading.Interlocked.CompareExchange(ref _closeEvent, newHandle, localHandle);
                    } while (oldHandle != localHandle);
                }
                else
                {
                    _closeEvent = value;
                }
            }
            remove
            {
                if (_closeEvent != null)
                {
                    CloseEventHandler localHandle;
                    CloseEventHandler oldHandle;
                    do
                    {
                        localHandle = _closeEvent;
                        CloseEventHandler newHandle = (CloseEventHandler)Delegate.Remove(localHandle, value);
                        oldHandle = System.Threading.Interlocked.CompareExchange(ref _closeEvent, newHandle, localHandle);
                    } while (oldHandle != localHandle);
                }
            }
        }

		/// <summary>
		/// Same subscription pattern as CloseEvent. It is raised from OnMouseLeftButtonUp after the
		/// worker has handled the release.
		/// </summary>
		public event FrameReleaseEventHandler FrameReleaseEvent
        {
            add
            {
                if (_frameReleaseEvent != null)
                {
                    FrameReleaseEventHandler localHandle;
                    FrameReleaseEventHandler oldHandle;
                    do
                    {
                        localHandle = _frameReleaseEvent;
                        FrameReleaseEventHandler newHandle = (FrameReleaseEventHandler)Delegate.Combine(localHandle, value);
                        oldHandle = System.Threading.Interlocked.CompareExchange(ref _frameReleaseEvent, newHandle, localHandle);
                    } while (oldHandle != localHandle);
                }
                else
                {
                    _frameReleaseEvent = value;
                }
            }
            remove
            {
                if (_frameReleaseEvent != null)
                {
                    FrameReleaseEventHandler localHandle;
                    FrameReleaseEventHandler oldHandle;
                    do
                    {
                        localHandle = _frameReleaseEvent;
                        FrameReleaseEventHandler newHandle = (FrameReleaseEventHandler)Delegate.Remove(localHandle, value);
                        oldHandle = System.Threading.Interlocked.CompareExchange(ref _frameReleaseEvent, newHandle, localHandle);
                    } while (oldHandle != localHandle);
                }
            }
        }

        public RelayCommand CancelCommand
        {
            // Null while there is no HUD view model.
            get { return HUDVm != null ? HUDVm.CancelCommand : null; }
        }

        /// <summary>
        /// Created lazily and then reused. The lambda casts its parameter to Point, so Execute must
        /// be given a boxed Point, which is what the window passes.
        /// </summary>
        public RelayCommand MouseLeftButtonDownCommand
        {
            get
            {
                if (_mouseLeftButtonDownCommand == null)
                {
                    _mouseLeftButtonDownCommand = new RelayCommand((absoluteMousePosition) => OnMouseLeftButtonDown((Point)absoluteMousePosition));
                }
                return _mouseLeftButtonDownCommand;
            }
        }

        public RelayCommand MouseLeftButtonUpCommand
        {
            get
            {
                if (_mouseLeftButtonUpCommand == null)
                {
                    _mouseLeftButtonUpCommand = new RelayCommand((absoluteMousePosition) => OnMouseLeftButtonUp((Point)absoluteMousePosition));
                }
                return _mouseLeftButtonUpCommand;
            }
        }

        public RelayCommand MouseMoveCommand
        {
            get
            {
                if (_mouseMoveCommand == null)
                {
                    _mouseMoveCommand = new RelayCommand((absoluteMousePosition) => OnMouseMove((Point)absoluteMousePosition));
                }
                return _mouseMoveCommand;
            }
        }

        public Cursor Cursor
        {
            get { return _cursor; }
            set { _cursor = value; OnPropertyChanged("Cursor"); }
        }

        public bool DimensionsTipVisible
        {
            get { return _dimensionsTipVisible; }
            set { _dimensionsTipVisible = value; OnPropertyChanged("DimensionsTipVisible"); }
        }

        /// <summary>
        /// Write-only. Workers set it to true during a drag to hide the HUD and to false afterwards
        /// to show it again.
        /// </summary>
        public bool Modifying
        {
            set { HUDVisible = !value; }
        }

		public SelectionModifyDirection ModifyDirection { get; set; }

        /// <summary>
        /// The current selection state object. Workers assign their successor here; it stays null
        /// until RestartSelection.
        /// </summary>
        public ISelectionWorker SelectionWorker { get; set; }

		public override VideoRecorderBoundaries VideoRecorderBoundaries
		{
			get { return _videoRecorderBoundaries; }
		}

        public Point DimensionsTipPosition
        {
            get { return _dimensionsTipPosition; }
            set { _dimensionsTipPosition = value; OnPropertyChanged("DimensionsTipPosition"); }
        }

        public System.Windows.Size DimensionsTipSize
        {
            // Fixed size used only to decide when the tip must flip to the other side of the
            // cursor.
            get { return new System.Windows.Size(75, 20); }
        }

        // Having the code setup to take in a desktop color image and convert a
        // gray desktop image was to show people that it can be done.  
        //
        // Ideally, this would be integrated with the codecs that do this as a 
        // matter of course without user intervention (NanoGIF does it 
        // currently), but previous studies for Camtasia we did indicated that 
        // some people might have a problem with accepting the relative colors
        // that come from this conversion of a desktop image, so we require user
        // intervention in Camtasia for this conversion.
        // Thus, the complexity that you see herein.
        //
        public BitmapSource DesktopImageSource
        {
            get
            {
                return _desktopImageSource;
            }
            // RestartSelection sets this first because the gray image is converted from it.
            protected set
            {
                _desktopImageSource = value;
                OnPropertyChanged("DesktopImageSource");
            }
        }

        public BitmapSource GrayDesktopImageSource
        {
            get
            {
                return _grayDesktopImageSource;
            }
            protected set
            {
                _grayDesktopImageSource = value;
                OnPropertyChanged("GrayDesktopImageSource");
            }
        }

        public Transform ScaleUITransform 
        {
            get 
            {
                return ScaleUI.DownScaleTransform;
            }
        }

        public bool StationaryFrame
        {
            get { return _stationaryFrame; }
            set { _stationaryFrame = value; OnPropertyChanged("StationaryFrame"); }
        }

        public bool RunAsTopMostWindow
        {
            get
            {
                return true;
            }
        }

        private Rect? _recordingAreaWithScreenCorrectionCached = null;
        /// <summary>
        /// Cached until OnRecordingAreaChanged clears it. It shifts the unscaled RecordingArea by
        /// the upscaled negated virtual screen origin.
        /// </summary>
        public Rect RecordingAreaWithScreenCorrection
        {
            get
            {
                if (!_recordingAreaWithScreenCorrectionCached.HasValue)
                {
                    _recordingAreaWithScreenCorrectionCached = Rect.Offset(
                        VideoRecorderBoundaries.RecordingArea,
                        ScaleUI.UpScaleX(-SystemParameters.VirtualScreenLeft),
                        ScaleUI.UpScaleY(-SystemParameters.VirtualScreenTop));
                }

                return _recordingAreaWithScreenCorrectionCached ?? new Rect(0, 0, 0, 0);
            }
        }

        public double ScreenHeight { get; protected set; }

        public double ScreenLeft { get; protected set; }

        public double ScreenTop { get; protected set; }

        public double ScreenWidth { get; protected set; }

        public string ToggleHotKeyDescription { get; set; }

        public Vector VirtualScreenOffset { get; protected set; }

        public bool Visible
        {
            get { return _visible; }
            // Also shows or hides the HUD together with the window.
            set { _visible = value; OnPropertyChanged("Visible"); HUDVisible = value; }
        }

        /// <summary>
        /// Hides the HUD before raising CloseEvent. The window's Close handler then unsubscribes
        /// itself in OnClosing.
        /// </summary>
        public void Close()
        {
            // Disable HUD
            HUDVisible = false;
            if (_closeEvent != null)
            {
                _closeEvent();
            }
        }

        /// <summary>
        /// Call before expecting mouse input, since it installs the idle worker that the mouse
        /// handlers need.
        /// </summary>
        public void RestartSelection()
        {
            DesktopImageSource = ScreenCapturer.GetDesktopBitmapSource();
            // Converts the captured color bitmap to 8-bit grayscale with a 256-entry gray palette.
            GrayDesktopImageSource = new FormatConvertedBitmap(DesktopImageSource, PixelFormats.Gray8, BitmapPalettes.Gray256, 1.0);
            SelectionWorker = new NoDragModifySelectionWorker(this);
        }

		protected void OnMouseLeftButtonDown(Point absoluteMousePosition)
		{
            if (SelectionWorker != null)
            {
                // ScaleUI.DownScalePoint rewrites the point in place, so the hit tests and the
                // worker both get downscaled coordinates.
                ScaleUI.DownScalePoint(ref absoluteMousePosition);

                if (VideoRecorderBoundaries.CompleteFrame.Contains(absoluteMousePosition))
                {
                    Rect HUDRect = new Rect(HUDLeft, HUDTop, HUDWidth, HUDHeight);
                    // Presses on the HUD are left to the HUD, so clicking its controls does not
                    // start a selection drag.
                    if (!HUDRect.Contains(absoluteMousePosition))
                    {
                        StationaryFrame = false;
                        SelectionWorker.HandleMouseLeftButtonDown(absoluteMousePosition);
                    }
                }
            }
		}

		protected void OnMouseLeftButtonUp(Point absoluteMousePosition)
		{
            if (SelectionWorker != null)
            {
                ScaleUI.DownScalePoint(ref absoluteMousePosition);
                // Reset before forwarding, whichever worker is active.
                StationaryFrame = true;
                SelectionWorker.HandleMouseLeftButtonUp(absoluteMousePosition);
            }

            // Raised even when no worker is installed.
            if (_frameReleaseEvent != null)
            {
                _frameReleaseEvent();
            }
		}

		protected void OnMouseMove(Point absoluteMousePosition)
		{
            if (SelectionWorker != null)
            {
                ScaleUI.DownScalePoint(ref absoluteMousePosition);
                // The tip follows the cursor on every move, even while it is hidden.
                DimensionsTipPosition = CalculateDimensionsTipPosition(absoluteMousePosition);
                SelectionWorker.HandleMouseMove(absoluteMousePosition);
            }
		}

		protected override void OnRecordingAreaChanged()
		{
			base.OnRecordingAreaChanged();
			// Clears the cache so the next read recomputes it, and notifies bindings so they read
			// the new value.
			_recordingAreaWithScreenCorrectionCached = null;
			OnPropertyChanged("RecordingAreaWithScreenCorrection");
		}

        /// <summary>
        /// Places the tip below and to the right of the cursor, flipping it to the other side when
        /// it would pass the screen edge. Example: with ScreenWidth 1920, zero offset and cursor X
        /// 1850, the test gives 1850+5+75 = 1930, which exceeds 1920. The offset becomes -80, so
        /// the tip starts at 1770 and ends at 1845, left of the cursor.
        /// </summary>
        protected Point CalculateDimensionsTipPosition(Point absoluteMousePosition)
        {
            Vector dimensionTipOffset = new Vector(DimensionsTipOffset, DimensionsTipOffset);

            // Check to see if dimensions tip will go over right side of the screen
            if ((absoluteMousePosition.X + VirtualScreenOffset.X + dimensionTipOffset.X + DimensionsTipSize.Width) > ScreenWidth)
            {
                dimensionTipOffset.X = -(dimensionTipOffset.X + DimensionsTipSize.Width);
            }

            // Check to see if dimensions tip will go below the bottom of the screen
            if ((absoluteMousePosition.Y + VirtualScreenOffset.Y + dimensionTipOffset.Y + DimensionsTipSize.Height) > ScreenHeight)
            {
                dimensionTipOffset.Y = -(dimensionTipOffset.Y + DimensionsTipSize.Height);
            }

            // VirtualScreenOffset is added to the result, so the returned position is measured
            // from the virtual screen's top-left.
            return Point.Add(absoluteMousePosition, Vector.Add(dimensionTipOffset, VirtualScreenOffset));
        }
	}
}
