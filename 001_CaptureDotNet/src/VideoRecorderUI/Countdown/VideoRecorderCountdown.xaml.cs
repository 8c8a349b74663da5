/*
 * Code-behind for the countdown window: it uses the given view model as DataContext and closes
 * whenever that view model raises CloseEvent.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;

#endregion

namespace CaptureDotNet.VideoRecorderUI.Countdown
{
    public partial class VideoRecorderCountdown
    {
        public VideoRecorderCountdown(VideoRecorderCountdownVm videoRecorderCountdownVm)
        {
            InitializeComponent();
            this.DataContext = videoRecorderCountdownVm;
            videoRecorderCountdownVm.CloseEvent += this.Close;
        }

        private VideoRecorderCountdownVm RecorderCountdown
        {
            get { return this.DataContext as VideoRecorderCountdownVm; }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Unhook before clearing DataContext, because RecorderCountdown reads the view model
            // from it and would return null afterwards.
            RecorderCountdown.CloseEvent -= this.Close;
            this.DataContext = null;
        }
    }
}
