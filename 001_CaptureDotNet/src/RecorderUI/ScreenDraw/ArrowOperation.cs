using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// Draws one arrow per drag: created on mouse down, resized and rotated on move, faded out on
    /// mouse up.
    /// </summary>
    class ArrowOperation
        : IScreenDrawOperation
    {
        private Canvas _canvas;
        private Color _color;
        private AnnotationArrow _element;
        private Point _dragStartPoint;
        private IFaderHelper _faderHelper;

        public ArrowOperation(Canvas canvas, Color color, IFaderHelper faderHelper)
        {
            _canvas = canvas;
            _color = color;
            _faderHelper = faderHelper;
        }


        public ArrowOperation(Canvas canvas, Color color)
            : this(canvas, color, new FaderHelper())
        {
        }

        public void OnMouseDown(Point position)
        {
            // Capturing keeps move and up events arriving even when the pointer leaves the canvas
            // mid-drag.
            _canvas.CaptureMouse();
            _dragStartPoint = position;

            _element = new AnnotationArrow()
            {
                Foreground = new SolidColorBrush(_color),
            };

            _element.SetValue(Canvas.LeftProperty, _dragStartPoint.X);
            _element.SetValue(Canvas.TopProperty, _dragStartPoint.Y);

            _canvas.Children.Add(_element);
        }

        public void OnMouseMove(Point dragPoint)
        {
            // Moves before any mouse down have no arrow to update.
            if (_element == null)
                return;

            var dragVector = dragPoint - _dragStartPoint;

            // OK, kind of cheesy to solve the whole problem by just knowing where the end of the
            // arrow is going to be, but this thing is kind of a hack anyway, and this saves me a
            // lot of work.
            _element.Width = Math.Sqrt(Math.Pow(dragVector.X, 2) + Math.Pow(dragVector.Y, 2));
            // Atan2 handles all four quadrants; for a drag of (-10, 10) the length is about 14.1
            // and the angle 135 degrees.
            var angle = Math.Atan2(dragVector.Y, dragVector.X);
            _element.Rotation.Angle = angle * (180 / Math.PI);
        }

        public void OnMouseUp(Point position)
        {
            _canvas.ReleaseMouseCapture();

            // The arrow is handed to the fader; a later mouse down replaces _element with a new
            // arrow.
            _faderHelper.StartFadeWithDelayAndClose(_element);
        }
    }
}
