using System.Collections.Generic;
using System.Windows.Forms;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using Resources = SnagitCommonDotNetRes.Resources;

namespace CaptureDotNet.Utils
{
    /// <summary>
    /// Masking (hiding the app's windows from captures) is on while the hide-on-capture preference
    /// is set; in a remote session that can make video recording fail, so the user is warned.
    /// </summary>
    public class RemoteMaskingWarning : IRemoteMaksingWarning
    {
        private readonly IMessageBoxFactory _messageBoxFactory;

        public RemoteMaskingWarning(IMessageBoxFactory messageBoxFactory)
        {
            _messageBoxFactory = messageBoxFactory;
        }

        public void ShowWarningIfMaskingRemote()
        {
            var maskingEnabled = (RegistryConfig.GetValue(PreferenceIndex.App_Behaviors_HideObsaDexSnagitOnRecord) & RegistryConfig.PREF_HIDEONCAPTURE) != 0;
            if (!maskingEnabled || !SystemInformation.TerminalServerSession)
                return;

            _messageBoxFactory.ShowMessageBox(Resources.RemoteMaskingWarningMessage, Resources.RemoteMaskingWarningTitle,
                new List<ButtonInfo> { new ButtonInfo(Resources.Ok, 1, true, true) }, false, out _);
        }
    }
}
