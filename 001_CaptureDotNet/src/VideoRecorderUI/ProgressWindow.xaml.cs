/*
 * Window bound to a ProgressWindowVm that closes itself when the view model raises CloseEvent. It
 * unhooks that handler and clears its DataContext as it closes.
 */
using System.ComponentModel;
using System.Windows;

namespace CaptureDotNet.VideoRecorderUI
{
    public partial class ProgressWindow : Window
    {
        public ProgressWindow(ProgressWindowVm ProgressWinVm)
        {
            InitializeComponent();
            DataContext = ProgressWinVm;
            if (ProgressWinVm != null)
                ProgressWinVm.CloseEvent += this.Close;
        }

        private ProgressWindowVm _ProgressWinVm
        {
            get { return this.DataContext as ProgressWindowVm; }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Unsubscribing must happen before the DataContext is cleared, because _ProgressWinVm
            // reads the view model from the DataContext.
            if (_ProgressWinVm != null)
                _ProgressWinVm.CloseEvent -= this.Close;
            DataContext = null;
        }
    }
}
