/*
 * View model for the auto-scroll HUD whose only behaviour is raising StitchingCancelEvent when
 * Cancel is called.
 */
using System;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.RecorderUI.HUD.AutoScroll
{
    class AutoScrollWindowVm : ViewModelBase
    {
        public event EventHandler StitchingCancelEvent;

        public AutoScrollWindowVm() { }

        protected void Cancel()
        {
            StitchingCancelEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
