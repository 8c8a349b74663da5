/*
 * Code-behind for the selection window. It converts each mouse position to screen coordinates with
 * PointToScreen and forwards it through the view model's mouse commands, so the selection logic
 * lives in the view model. Escape runs the view model's CancelCommand, and the view model's
 * CloseEvent closes the window.
 */
using Point = System.Windows.Point;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace CaptureDotNet.VideoRecorderUI.SelectionWindow
{
	public partial class VideoRecorderSelectionWindow
	{
		private readonly VideoRecorderSelectionWindowVm _videoRecorderSelectionWindowVm;

		public VideoRecorderSelectionWindow(VideoRecorderSelectionWindowVm videoRecorderSelectionWindowVm)
		{
			DataContext = videoRecorderSelectionWindowVm;
			_videoRecorderSelectionWindowVm = videoRecorderSelectionWindowVm;
			_videoRecorderSelectionWindowVm.CloseEvent += Close;
			// CancelCommand is read once here, so this binding keeps whatever command the HUD view
			// model held at construction.
			InputBindings.Add(new KeyBinding(_videoRecorderSelectionWindowVm.CancelCommand, new KeyGesture(Key.Escape)));
			InitializeComponent();

		}

		/// <summary>
		/// Reads DataContext rather than the readonly field, so it returns null once OnClosing has
		/// cleared DataContext.
		/// </summary>
		protected VideoRecorderSelectionWindowVm SelectionWindow
		{
			get
			{
				return DataContext as VideoRecorderSelectionWindowVm;
			}
		}

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The window's HwndSource exists only after the window is loaded, which is why this
            // runs in OnLoaded.
            System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            System.Windows.Interop.HwndTarget target = source.CompositionTarget;
            // Switches this window's rendering to software only.
            target.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;

            SnagitCommonDotNet.Utilities.PreventSystemCommandsHelper.PreventSystemMenuAndAltF4Closing(this);                
        }

		protected override void OnClosing(CancelEventArgs e)
		{
			// Remove data on window close so we are not leaking memory
			// Otherwise, the window will never be released.
			SelectionWindow.CloseEvent -= Close;
			DataContext = null;
		}

		protected void OnMouseLeftButtonDown(object sender, MouseEventArgs e)
		{
			// Positions are sent in screen coordinates. The view model then downscales them before
			// hit-testing.
			SelectionWindow.MouseLeftButtonDownCommand.Execute(PointToScreen(e.GetPosition(this)));
		}

		protected void OnMouseLeftButtonUp(object sender, MouseEventArgs e)
		{
			SelectionWindow.MouseLeftButtonUpCommand.Execute(PointToScreen(e.GetPosition(this)));
		}

		protected void OnMouseMove(object sender, MouseEventArgs e)
		{
			SelectionWindow.MouseMoveCommand.Execute(PointToScreen(e.GetPosition(this)));
		}
	}
}
