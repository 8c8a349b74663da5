/*
 * Pops up a message bubble beside the taskbar with the hidden-tray tip. It asks SHAppBarMessage
 * for the taskbar's edge and rectangle and converts that rectangle from pixels to points. It then
 * sets the bubble's arrow side and anchor point on its view model before opening it.
 */
using System.Runtime.InteropServices;
using System.Windows;
using CaptureDotNet.Utils;
using ObsaDex;
using ObsaDex.Win32;
using WPFCommonControls.CustomShapes;
using Res = SnagitCommonDotNetRes.Resources;

namespace CaptureDotNet
{
    internal static class SnagitMessageBubbleManager
    {
        #region Constants and Fields

        /// <summary>
        /// ABM_GETTASKBARPOS message code, which asks the shell for the taskbar's edge and bounds.
        /// </summary>
        private const int AbmGetTaskbarPos = 5;
        #endregion

        #region Methods

        public static void ShowSnagitHiddenTrayTip()
        {
            var viewModel = new SnagitMessageBubbleVm
            {
                Content = Res.SnagitHiddenTrayTip,
            };

            var snagitMsgBubble = new SnagitMessageBubble
            {
                DataContext = viewModel
            };

            var taskbarData = GetTaskbarData();
            // The taskbar edge value is cast straight to Position, so the arrow side depends on
            // the two enumerations sharing numbering.
            viewModel.ArrowPosition = (Position)taskbarData.uEdge;

            // The five-pixel offset, converted to points, moves the anchor in from the taskbar's
            // end corner.
            var nipple = ScaleUI.ConvertPixelToPointX(5.0);

            // ReSharper disable once SwitchStatementMissingSomeCases
            switch ((Position)taskbarData.uEdge)
            {
                // For a bottom taskbar, the anchor is on its top edge near the right end. For
                // example, Right 1920, Top 1040 and an offset of 5 give (1915, 1040).
                case Position.bottom:
                    viewModel.Location = new Point(taskbarData.rc.Right - nipple, taskbarData.rc.Top);
                    break;
                case Position.left:
                    viewModel.Location = new Point(taskbarData.rc.Right, taskbarData.rc.Bottom - nipple);
                    break;
                case Position.right:
                    viewModel.Location = new Point(taskbarData.rc.Left, taskbarData.rc.Bottom - nipple);
                    break;
                // Any other edge, top included, anchors on the taskbar's bottom edge near its
                // right end.
                default:
                    viewModel.Location = new Point(taskbarData.rc.Right - nipple, taskbarData.rc.Bottom);
                    break;
            }

            snagitMsgBubble.IsOpen = true;
        }

        private static APPBARDATA GetTaskbarData()
        {
            // SHAppBarMessage requires cbSize to hold the struct size before the call.
            var taskbarData = new APPBARDATA
            {
                cbSize = (uint)Marshal.SizeOf(typeof(APPBARDATA))
            };

            NativeMethods.SHAppBarMessage(AbmGetTaskbarPos, ref taskbarData);

            // After this conversion, all position math in ShowSnagitHiddenTrayTip works in WPF
            // points rather than device pixels.
            taskbarData.rc.Left = (int)ScaleUI.ConvertPixelToPointX(taskbarData.rc.Left);
            taskbarData.rc.Right = (int)ScaleUI.ConvertPixelToPointX(taskbarData.rc.Right);
            taskbarData.rc.Top = (int)ScaleUI.ConvertPixelToPointY(taskbarData.rc.Top);
            taskbarData.rc.Bottom = (int)ScaleUI.ConvertPixelToPointY(taskbarData.rc.Bottom);

            return taskbarData;
        }
        #endregion
    }
}
