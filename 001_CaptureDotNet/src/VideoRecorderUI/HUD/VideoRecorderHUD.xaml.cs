/*
 * User control for the recording heads-up display, bound through its DataContext. The
 * parameterless constructor leaves it unbound and switches the text font to Meiryo UI under a
 * ja-JP UI culture. The other constructor binds a VideoRecorderHUDVm and subscribes Close to its
 * CloseEvent. Close unsubscribes and then clears the DataContext, detaching all bindings.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using ObsaDex.Win32Interop;

namespace CaptureDotNet.VideoRecorderUI.HUD
{
    /// <summary>
    ///     Interaction logic for VideoRecorderHUD.xaml
    /// </summary>
    public partial class VideoRecorderHUD : UserControl
    {
        #region Constructors

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The control has to be disposed not here.")]
        public VideoRecorderHUD()
        {
            DataContext = null; 
            InitializeComponent();
            // textBlock comes from the XAML, so it is only available after InitializeComponent.
            if(System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "ja-JP")
            {
                textBlock.FontFamily = new FontFamily("Meiryo UI");
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The control has to be disposed not here.")]
        public VideoRecorderHUD(VideoRecorderHUDVm videoRecorderHudVm)
        {
            DataContext = videoRecorderHudVm;
            videoRecorderHudVm.CloseEvent += Close;
            InitializeComponent();
        }

        #endregion

        protected VideoRecorderHUDVm VideoRecorderHUDVm => DataContext as VideoRecorderHUDVm;

        protected void Close()
        {
            // Unsubscribing must come before clearing DataContext, because VideoRecorderHUDVm is
            // read from it and would be null afterwards.
            VideoRecorderHUDVm.CloseEvent -= Close;
            DataContext = null;
        }
    }
}
