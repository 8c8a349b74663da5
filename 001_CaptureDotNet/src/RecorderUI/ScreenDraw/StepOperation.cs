/*
 * Places numbered step markers on a canvas. Mouse down centres a new AnnotationStep on the pointer
 * with the label as its DataContext, each move keeps it centred under the pointer, and mouse up
 * releases the mouse and starts the fader's delayed fade-and-close. StepCountChangedEventArgs
 * carries an old and a new step count.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    class StepCountChangedEventArgs : EventArgs
    {
        public int OldValue { get; }
        public int NewValue { get; }

        public StepCountChangedEventArgs(int oldValue, int newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    /// <summary>
    /// Mouse operations for creating AnnotationStep elements
    /// </summary>
    class StepOperation : IScreenDrawOperation
    {
        readonly Canvas _canvas;
        readonly Color _color;
        readonly string _label;
        readonly IFaderHelper _faderHelper;

        AnnotationStep _element;

        public StepOperation(Canvas canvas, Color color, string label, IFaderHelper faderHelper = null)
        {
            _canvas = canvas;
            _color = color;
            _label = label;
            // When no fader is given, a new FaderHelper with its 3-second default delay is used.
            _faderHelper = faderHelper ?? new FaderHelper();
        }

        public void OnMouseDown(Point pos)
        {
            // Capture keeps moves and the release routed to the canvas while the marker is
            // dragged.
            _canvas.CaptureMouse();
            _element = new AnnotationStep() { Foreground = new SolidColorBrush(_color), DataContext = _label };
            // Centring subtracts half the element's Width and Height, so a marker 30 wide pressed
            // at X 100 gets Left 85.
            _element.SetValue(Canvas.LeftProperty, pos.X - (_element.Width / 2));
            _element.SetValue(Canvas.TopProperty, pos.Y - (_element.Height / 2));
            _canvas.Children.Add(_element);
        }

        public void OnMouseMove(Point pos)
        {
            if (_element == null)
                return;

            // The marker keeps its size and only its position follows the pointer.
            _element.SetValue(Canvas.LeftProperty, pos.X - (_element.Width / 2));
            _element.SetValue(Canvas.TopProperty, pos.Y - (_element.Height / 2));
        }

        public void OnMouseUp(Point pos)
        {
            _canvas.ReleaseMouseCapture();
            _faderHelper.StartFadeWithDelayAndClose(_element);
        }
    }
}
