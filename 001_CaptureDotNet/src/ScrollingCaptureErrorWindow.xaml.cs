/*
 * Shows a scrolling-capture error window whose text comes from a view model. The constructor hooks
 * the caller's help handler to the view model's HelpClicked event and sets the view model as
 * DataContext before loading the XAML. SetScrollingErrorType later picks the message and optional
 * link text for an error kind.
 */
using System;
using System.Windows;
using OneClickRes = SnagitCommonDotNetRes.OneClick;

namespace CaptureDotNet
{
    /// <summary>
    /// Interaction logic for ScrollingCaptureErrorWindow.xaml.
    /// </summary>
    public partial class ScrollingCaptureErrorWindow : Window
    {
        #region Constructors and Destructors

        public ScrollingCaptureErrorWindow(EventHandler scrollHelpClicked)
        {
            var vm = new ScrollingCaptureErrorWindowVm();
            vm.HelpClicked += scrollHelpClicked;
            DataContext = vm;
            InitializeComponent();
        }

        public void SetScrollingErrorType(ScrollingCaptureError.ScrollingErrType type)
        {
            string mainMessage = null;
            string hyperlink = null;

            // A capture failure gets both a message and link text, and a stitching memory error
            // gets only a message with the link left null. Any other value leaves both null.
            switch (type)
            {
                case ScrollingCaptureError.ScrollingErrType.ERR_CAPTURE_FAILED:
                    mainMessage = OneClickRes.ScrollErrorMsg;
                    hyperlink = OneClickRes.ScrollErrorLinkText;
                    break;

                case ScrollingCaptureError.ScrollingErrType.ERR_STITCHING_MEMORY_ERROR:
                    mainMessage = OneClickRes.ScrollMemErrorMsg;
                    break;
            }

            // If DataContext is no longer this view model type, the texts are not applied.
            if (DataContext is ScrollingCaptureErrorWindowVm vm)
            {
                vm.MainMessageText = mainMessage;
                vm.HyperlinkText = hyperlink;
            }
        }
        #endregion
    }
}
