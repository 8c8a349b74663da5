using System;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;

namespace CaptureDotNet
{
    /// <summary>
    /// Base for custom shapes that keeps a Pen built from the inherited stroke properties, so that
    /// derived shapes can draw with DrawGeometry.
    /// </summary>
    public abstract class ShapeBase : Shape
    {
        /// <summary>
        /// Null when there is no stroke; rebuilt on every stroke property change and never edited
        /// in place.
        /// </summary>
        protected Pen StrokePen;

        // Copy existing "Stroke" properties from System.Windows.Shapes and override them to update StrokePen in OnStrokePropertyChanged
        static ShapeBase()
        {
            // Each stroke property needs its own override, since a property left out here would
            // change without rebuilding StrokePen.
            StrokeProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeThicknessProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeStartLineCapProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeEndLineCapProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeDashCapProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeDashArrayProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeDashOffsetProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeLineJoinProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
            StrokeMiterLimitProperty.OverrideMetadata(typeof(ShapeBase), new FrameworkPropertyMetadata(OnStrokePropertyChanged));
        }

        /// <summary>
        /// The pen will either be null or will have a valid stroke thickness
        /// </summary>
        /// <returns>The Stroke Thickness or 0 if there is no stroke</returns>
        public double GetStrokeThickness()
        {
            // A null brush or NaN thickness counts as no stroke, so layout and insets use 0.
            if(!IsStroke)
                return 0;

            // A negative thickness is treated by its magnitude, so -2 gives 2.
            return Math.Abs(StrokeThickness);
        }

        /// <summary>Does this shape have a stroke associated w/ it (brush not null and thickness is a number)
        /// </summary>
        public bool IsStroke
        {
            // Both conditions must hold before UpdatePen builds a pen.
            get { return Stroke != null && !double.IsNaN(StrokeThickness); }
        }

        /// <summary>
        /// Handle stroke changes and update the stroke pen
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Property changed arguments</param>
        private static void OnStrokePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeBase)sender).UpdatePen();
        }

        /// <summary>
        /// Update the pen that represents shape stroke appearance
        /// </summary>
        private void UpdatePen()
        {
            // Without this check a null brush would still produce a pen object.
            if(IsStroke)
            {
                // A new Pen is assigned each time instead of changing the old one, which may
                // already be frozen or in use by a render.
                StrokePen = new Pen
                {
                    Thickness = GetStrokeThickness(),
                    Brush = Stroke,
                    StartLineCap = StrokeStartLineCap,
                    EndLineCap = StrokeEndLineCap,
                    DashCap = StrokeDashCap,
                    LineJoin = StrokeLineJoin,
                    MiterLimit = StrokeMiterLimit
                };

                // Only apply a dash style when the dash array is not the default instance
                if(StrokeDashArray != StrokeDashArrayProperty.DefaultMetadata.DefaultValue)
                    StrokePen.DashStyle = new DashStyle(StrokeDashArray, StrokeDashOffset);
            }
            else
            {
                // Passing a null pen to DrawGeometry draws fill only.
                StrokePen = null;
            }
        }
    }
}
