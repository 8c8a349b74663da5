/*
 * Holds the bubble's text, anchor point and arrow side for data binding. Each setter goes through
 * the base SetProperty, so bound bubble views can react when the manager assigns these values
 * before opening.
 */
using System.Windows;
using WPFCommonControls.CustomShapes;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet
{
    internal class SnagitMessageBubbleVm : ViewModelBase
    {
        #region Constants and Fields

        /// <summary>
        /// Holds a position in points, as the manager computes it from the converted taskbar
        /// rectangle.
        /// </summary>
        private Point _location;
        private string _content;
        private Position _arrowPosition;

        #endregion

        #region Properties

        public Point Location
        {
            get => _location;
            set => SetProperty(ref _location, value);
        }

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public Position ArrowPosition
        {
            get => _arrowPosition;
            set => SetProperty(ref _arrowPosition, value);
        }
        #endregion
    }
}
