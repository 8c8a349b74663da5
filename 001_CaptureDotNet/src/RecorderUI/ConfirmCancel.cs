using System;
using System.Windows;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI
{
	/// <summary>
	/// Asks whether a running recording is cancelled (or restarted); Cancel holds the answer.
	/// </summary>
	public class ConfirmCancel : ViewModelBase, IConfirmCancelVm
	{
		/// <summary>
		/// Why the recording would stop: a plain cancel, a restart, or a webcam failure.
		/// </summary>
		public enum CancelType
		{
			Cancel,
			Retry,
			CameraError,
		}

		private bool _cancel;
		private CancelType _cancelReason;
		private bool _showCancel = true;
		private bool _visible;

		public bool Cancel { get => _cancel; set => SetProperty(ref _cancel, value); }
		public CancelType CancelReason { get => _cancelReason; set => SetProperty(ref _cancelReason, value); }
		public bool ShowCancel { get => _showCancel; set => SetProperty(ref _showCancel, value); }
		public bool Visible { get => _visible; set => SetProperty(ref _visible, value); }

		public event EventHandler Closed;

		/// <summary>
		/// A webcam failure is only reported: the recording is cancelled whatever the user does.
		/// </summary>
		public bool ConfirmCancelRecording(bool bRestart, bool bCameraError)
		{
			CancelReason = bCameraError ? CancelType.CameraError : bRestart ? CancelType.Retry : CancelType.Cancel;
			ShowCancel = !bCameraError;
			Visible = true;

			var message = bCameraError ? Resources.ConfirmCancelRecordingCameraError
				: bRestart ? Resources.ConfirmRestartRecording
				: Resources.ConfirmCancelRecording;
			var answer = MessageBox.Show(message, Resources.ConfirmCancelRecordingCaption,
				ShowCancel ? MessageBoxButton.YesNo : MessageBoxButton.OK, ShowCancel ? MessageBoxImage.Question : MessageBoxImage.Error);
			Cancel = answer != MessageBoxResult.No;

			Visible = false;
			Closed?.Invoke(this, EventArgs.Empty);
			return Cancel;
		}
	}
}
