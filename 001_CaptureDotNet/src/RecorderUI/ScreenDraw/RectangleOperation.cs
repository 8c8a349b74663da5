/*
 * Drags out a coloured AnnotationRectangle on a canvas. Mouse down places the rectangle at the
 * press point, each move stretches it between the press point and the pointer, and mouse up
 * releases the mouse and starts the fader's delayed fade-and-close on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    /// <summary>
    /// Mouse operations to drag and create an AnnotationRectangle element
    /// </summary>
    class RectangleOperation : IScreenDrawOperation
    {
        readonly Canvas _canvas;
        readonly Color _color;
        readonly IFaderHelper _faderHelper;

        AnnotationRectangle _element;
        Point _dragStartPoint;

        public RectangleOperation(Canvas canvas, Color color, IFaderHelper faderHelper)
        {
            _canvas = canvas;
            _color = color;
            _faderHelper = faderHelper;
        }

        /// <summary>
        /// Uses a new FaderHelper, whose delay defaults to 3 seconds.
        /// </summary>
        public RectangleOperation(Canvas canvas, Color color) : this(canvas, color, new FaderHelper())
        {
        }

        public void OnMouseDown(Point position)
        {
            // Capturing keeps move and release events coming to the canvas even when the pointer
            // leaves it mid-drag.
            _canvas.CaptureMouse();
            _dragStartPoint = position;
            _element = new AnnotationRectangle() { Foreground = new SolidColorBrush(_color) };
            _element.SetValue(Canvas.LeftProperty, _dragStartPoint.X);
            _element.SetValue(Canvas.TopProperty, _dragStartPoint.Y);
            _canvas.Children.Add(_element);
        }

        public void OnMouseMove(Point end)
        {
            if (_element == null)
                return;

            // Using the smaller coordinate lets the drag go left or up: a start of (100,50) and an
            // end of (40,80) give Left 40, Top 50, Width 60 and Height 30.
            _element.SetValue(Canvas.LeftProperty, Math.Min(_dragStartPoint.X, end.X));
            _element.SetValue(Canvas.TopProperty, Math.Min(_dragStartPoint.Y, end.Y));
            _element.Width = Math.Abs(end.X - _dragStartPoint.X);
            _element.Height = Math.Abs(end.Y - _dragStartPoint.Y);
        }

        public void OnMouseUp(Point position)
        {
            _canvas.ReleaseMouseCapture();
            _faderHelper.StartFadeWithDelayAndClose(_element);
        }
    }
}
