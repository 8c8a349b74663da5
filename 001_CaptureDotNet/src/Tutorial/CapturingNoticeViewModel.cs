/*
 * Holds the two notice message strings, which raise change notification through SetProperty. It
 * also holds a desktop screenshot that is captured on the first read of DesktopBackground and
 * reused on later reads.
 */
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;
using ObsaDex.Win32;

namespace CaptureDotNet.Tutorial
{
	public class CapturingNoticeViewModel : ViewModelBase
	{
		private string _mainMessage;

		public string MainMessage
		{
			get => _mainMessage;
			set => SetProperty(ref _mainMessage, value);
		}

		private string _subMessage;

		public string SubMessage
		{
			get => _subMessage;
			set => SetProperty(ref _subMessage, value);
		}

		private ImageSource _desktopBackground;

		public ImageSource DesktopBackground => _desktopBackground ?? (_desktopBackground =
			                                        new Utils.ScreenCapturing().GetDesktopBitmapSource());
	}
}
