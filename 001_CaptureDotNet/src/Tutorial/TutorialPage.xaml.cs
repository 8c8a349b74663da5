/*
 * Shows a tutorial page over a desktop screenshot taken at construction, with a looping
 * instruction video placed over the primary screen. The primary-screen grid becomes visible once
 * the video's media opens. The close button and Escape close the window with DialogResult true.
 * The learn-more button launches its redirect and closes with false.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using SnagitCommonDotNet.Redirect;
using static ObsaDex.DependencyInjection.Dependency;
using ObsaDex.Win32;

namespace CaptureDotNet.Tutorial
{
	/// <summary>
	/// TutorialPage
	/// </summary>
	public partial class InstructionPage
	{
		private readonly string _videoFileName;
		private readonly string _applicationLanguage;
		private readonly string _learnMoreRedirect;

		public InstructionPage(string appLanguage, string videoFileName, string mainText, string buttonText, string learnMoreRedirect = null)
		{
			_applicationLanguage = appLanguage;
			_videoFileName = videoFileName;
			_learnMoreRedirect = learnMoreRedirect;
			InitializeComponent();

			MainTutorialText.Text = mainText;
			CloseButton.Content = buttonText;

			// Hidden rather than Collapsed keeps the button's layout space, so the other controls
			// do not shift when no redirect is given.
			if (string.IsNullOrEmpty(learnMoreRedirect))
			{
				LearnMoreButton.Visibility = Visibility.Hidden;
			}

			CaptureDesktopAndPlaceOnWindow();
		}

		private void TutorialWindowLoaded(object sender, RoutedEventArgs e)
		{
			CenterGridOnPrimaryScreen();
			// The video is looked up under the app's base directory, in a folder named after the
			// language passed in, e.g. BaseDirectory + "en-US\" + the file name.
			var appPath = AppDomain.CurrentDomain.BaseDirectory + _applicationLanguage + "\\" + _videoFileName;
			var clock = new System.Windows.Media.MediaTimeline()
			{
				Source = new Uri(appPath),
				RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever
			}.CreateClock();
			VideoContainer.Clock = clock;
		}

		private void VideoContainerMediaOpened(object sender, RoutedEventArgs e)
		{
			PrimaryScreenGrid.Visibility = Visibility.Visible;
		}

		private void CloseButtonClick(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void LearnMoreClicked(object sender, RoutedEventArgs e)
		{
			var redirect = DependencyContainer.Resolve<IRedirect>();
			redirect?.LaunchRedirect(_learnMoreRedirect);
			// False separates the learn-more exit from the close button and Escape, which both
			// return true.
			DialogResult = false;
			Close();
		}

		private void InstructionPageOnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				DialogResult = true;
				Close();
			}
		}

		private void CenterGridOnPrimaryScreen()
		{
			var bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			// Screen bounds are in Pixel coordinates. Need to translate to WPF "Device Independent" Pixels.
			double scale = MonitorAware.Models.DpiChecker.GetSystemDpi().X / 96d;
			// At 144 DPI the scale is 1.5, so a 2560-pixel-wide screen becomes (int)(2560 / 1.5) =
			// 1706 units, with the fraction truncated.
			bounds.Width = (int)(bounds.Width / scale);
			bounds.Height = (int)(bounds.Height / scale);

			// Negating VirtualScreen's left and top moves the grid's origin; a left value of -1920
			// shifts the grid 1920 units to the right.
			PrimaryScreenGrid.Margin = new Thickness(-VirtualScreen.Left, -VirtualScreen.Top, 0, 0);
			PrimaryScreenGrid.Width = bounds.Width;
			PrimaryScreenGrid.Height = bounds.Height;
		}

		private void CaptureDesktopAndPlaceOnWindow()
		{
			var desktopCapturer = new Utils.ScreenCapturing();
			var imageBitmap = desktopCapturer.GetDesktopBitmapSource();
			DesktopImage.Source = imageBitmap;
		}

		private void TutorialWindow_SourceInitialized(object sender, EventArgs e)
		{
            try
            {
                int monitorCount = User32.GetSystemMetrics(SystemMetric.SM_CMONITORS);

                // With one or two monitors the window keeps its default rendering. Only three or
                // more switch its composition target to software-only rendering.
                if (monitorCount <= 2)
                    return;

                var source = PresentationSource.FromVisual(this) as HwndSource;
                if (source == null)
                    return;

                HwndTarget target = source.CompositionTarget;
                if (target != null)
                    target.RenderMode = RenderMode.SoftwareOnly;

			}
            catch (Exception)
            {
                // ignore error, this may be expected behavior
            }
		}
	}
}
