using System;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;

namespace CaptureDotNet
{
    /// <summary>
    /// Rectangle that has ability to have parts of rectangle be straight angle or rounded
    /// </summary>
    public class SquaredRectangle : ShapeBase
    {
        /// <summary>
        /// Rectangle dimension constraints
        /// </summary>
        protected Rect ConstraintRect;

        /// <summary>
        /// Geometry that stores square/rounded edges definition
        /// </summary>
        protected Geometry SquaredRectangleGeometry;

        /// <summary>
        /// Fill is the default stretch, so the path fills the arranged size minus the stroke inset.
        /// </summary>
        public SquaredRectangle()
        {
            Stretch = Stretch.Fill;
        }

        #region Dependency Properties

        /// <summary>
        /// Radius value on X axis determining rounded edge
        /// </summary>
        public double RadiusX
        {
            // Negative radii make Math.Min in GetPath produce negative offsets, so callers must
            // keep them at zero or above.
            get { return (double)GetValue(RadiusXProperty); }
            set { SetValue(RadiusXProperty, value); }
        }

        /// <summary>
        /// Radius value on Y axis determining rounded edge
        /// </summary>
        public double RadiusY
        {
            get { return (double)GetValue(RadiusYProperty); }
            set { SetValue(RadiusYProperty, value); }
        }

        /// <summary>
        /// Top left rectangle edge to be altered
        /// </summary>
        public bool SquareTopLeft
        {
            get { return (bool)GetValue(SquareTopLeftProperty); }
            set { SetValue(SquareTopLeftProperty, value); }
        }

        /// <summary>
        /// Top right rectangle edge to be altered
        /// </summary>
        public bool SquareTopRight
        {
            get { return (bool)GetValue(SquareTopRightProperty); }
            set { SetValue(SquareTopRightProperty, value); }
        }

        /// <summary>
        /// Bottom left rectangle edge to be altered
        /// </summary>
        public bool SquareBottomLeft
        {
            get { return (bool)GetValue(SquareBottomLeftProperty); }
            set { SetValue(SquareBottomLeftProperty, value); }
        }

        /// <summary>
        /// Bottom right rectangle edge to be altered
        /// </summary>
        public bool SquareBottomRight
        {
            get { return (bool)GetValue(SquareBottomRightProperty); }
            set { SetValue(SquareBottomRightProperty, value); }
        }

        /// <summary>Rounded edge radius on X axis dependency property
        /// </summary>
        public static readonly DependencyProperty RadiusXProperty = DependencyProperty.Register("RadiusX", typeof(double), typeof(SquaredRectangle), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>Rounded edge radius on Y axis dependency property
        /// </summary>
        public static readonly DependencyProperty RadiusYProperty = DependencyProperty.Register("RadiusY", typeof(double), typeof(SquaredRectangle), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>Top left corner flattening dependency property
        /// </summary>
        public static readonly DependencyProperty SquareTopLeftProperty = DependencyProperty.Register("SquareTopLeft", typeof(bool), typeof(SquaredRectangle), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>Top right corner flattening dependency property
        /// </summary>
        public static readonly DependencyProperty SquareTopRightProperty = DependencyProperty.Register("SquareTopRight", typeof(bool), typeof(SquaredRectangle), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>Bottom left corner flattening dependency property
        /// </summary>
        public static readonly DependencyProperty SquareBottomLeftProperty = DependencyProperty.Register("SquareBottomLeft", typeof(bool), typeof(SquaredRectangle), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>Bottom right corner flattening dependency property
        /// </summary>
        public static readonly DependencyProperty SquareBottomRightProperty = DependencyProperty.Register("SquareBottomRight", typeof(bool), typeof(SquaredRectangle), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion

        /// <summary>
        /// Measure contents
        /// </summary>
        /// <param name="constraint">Measure size constraint</param>
        protected override Size MeasureOverride(Size constraint)
        {
            // Expand the measured size to accomodate for stroke
            double stroke = GetStrokeThickness();
            // For any stretch other than UniformToFill, the shape only asks for room for its
            // stroke, such as 2x2 for a thickness of 2.
            Size size = new Size(stroke, stroke);

            // Ensure size aspect does not change if scaling by aspect ratio
            if(Stretch != Stretch.UniformToFill)
                return size;

            // If there is no finite height and width, do not use constraints
            if(double.IsInfinity(constraint.Width) && double.IsInfinity(constraint.Height))
                return size;

            // With one infinite side, the square takes the finite side for both.
            if(double.IsInfinity(constraint.Width))
                return new Size(constraint.Height, constraint.Height);
            if(double.IsInfinity(constraint.Height))
                return new Size(constraint.Width, constraint.Width);

            // UniformToFill with both sides finite takes the whole constraint, because it grows to
            // the larger side.
            return constraint;
        }

        /// <summary>
        /// Arrange contents
        /// </summary>
        /// <param name="finalSize">Final render size</param>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Inset rectangle by half the stroke so the stroke stays inside the final size
            ConstraintRect = GetConstraintRect(finalSize);

            // Fill keeps the inset rectangle unchanged, since no case below handles it.
            switch(Stretch)
            {
                // Reset size to avoid rendering
                case Stretch.None:
                    // None collapses the rectangle to zero size, so only a degenerate path is
                    // drawn.
                    ConstraintRect.Width = ConstraintRect.Height = 0.0;
                    break;

                // Find smaller side and equalize dimensions to be square
                case Stretch.Uniform:
                    // With Uniform, a 100x40 rect becomes 40x40 and sits at the top left, not
                    // centered.
                    if(ConstraintRect.Width <= ConstraintRect.Height)
                        ConstraintRect.Height = ConstraintRect.Width;
                    else
                        ConstraintRect.Width = ConstraintRect.Height;
                    break;

                // Find greater side and equalize dimensions to be square
                case Stretch.UniformToFill:
                    // With UniformToFill, a 100x40 rect becomes 100x100 and can extend past
                    // finalSize.
                    if(ConstraintRect.Width >= ConstraintRect.Height)
                        ConstraintRect.Height = ConstraintRect.Width;
                    else
                        ConstraintRect.Width = ConstraintRect.Height;
                    break;
            }

            // The geometry must be rebuilt after ConstraintRect is final, because OnRender only
            // reads the cached path.
            UpdatePaths();

            // The full size is reported even when the drawn square is smaller or larger than it.
            return finalSize;
        }

        /// <summary>
        /// Draw content
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The cached geometry is used, so any change that affects the path has to pass through
            // ArrangeOverride first.
            drawingContext.DrawGeometry(Fill, StrokePen, SquaredRectangleGeometry);
        }

        /// <summary>
        /// Geometry definition of shape drawn by this control
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            // The geometry is null until the first arrange, so Geometry.Empty is returned before
            // then.
            get
            {
                return SquaredRectangleGeometry ?? Geometry.Empty;
            }
        }

        /// <summary>
        /// Get shape constriant area
        /// </summary>
        protected virtual Rect GetConstraintRect(Size finalSize)
        {
            // The inset is half the stroke on each side. With a 4 px stroke in 100x50, the rect is
            // (2,2,96,46).
            double stroke = GetStrokeThickness();
            // The stroke is centered on the path, so half of it falls outside the rect.
            double margin = stroke / 2;

            // The size is clamped at zero so a stroke thicker than the control never produces a
            // negative Rect size, which would throw.
            return new Rect(margin, margin,
                            Math.Max(0.0, finalSize.Width - stroke),
                            Math.Max(0.0, finalSize.Height - stroke));
        }

        /// <summary>
        /// Update rectangle located Geometry
        /// </summary>
        protected virtual void UpdatePaths()
        {
            // This is virtual so subclasses can add to the path or swap in another geometry.
            PathGeometry path = GetPath();
            SquaredRectangleGeometry = path;
        }

        /// <summary>
        /// Get rectangle path
        /// </summary>
        protected PathGeometry GetPath()
        {
            // This builds one closed figure clockwise from the top left, and each corner is either
            // a sharp point or a curve.
            PathGeometry pathGeometry = new PathGeometry();

            // Figure (single path plane)
            PathFigure pathFigure = new PathFigure { IsClosed = true };

            // Update radii to reflect rectangle size (smaller edge) to ensure proper rendering
            double radiusX = Math.Min(ConstraintRect.Width / 2, RadiusX);
            // The radius is capped at half the side. For a 40 px height and RadiusY of 30, the
            // value used is 20.
            double radiusY = Math.Min(ConstraintRect.Height / 2, RadiusY);

            // Check if we need to consider rounded edge creation
            if(RadiusX != 0.0 || RadiusY != 0.0)
            {
                // Define start point
                if(SquareTopLeft)
                    pathFigure.StartPoint = ConstraintRect.TopLeft;
                else
                {
                    // Each rounded corner is a cubic Bezier whose first control point equals its
                    // start and whose second is the sharp corner, so the curve is only close to a
                    // circular arc.
                    pathFigure.StartPoint = new Point(ConstraintRect.Left, ConstraintRect.Top + radiusY);
                    // This curve ends at the top edge, where the next segment continues.
                    pathFigure.Segments.Add(new BezierSegment(new Point(ConstraintRect.Left, ConstraintRect.Top + radiusY), ConstraintRect.TopLeft, new Point(ConstraintRect.Left + radiusX, ConstraintRect.Top), true));
                }

                // Move to next line
                if(SquareTopRight)
                    pathFigure.Segments.Add(new LineSegment(ConstraintRect.TopRight, true));
                else
                {
                    // The path goes straight to where the curve starts, radiusX before the right
                    // edge.
                    pathFigure.Segments.Add(new LineSegment(new Point(ConstraintRect.Right - radiusX, ConstraintRect.Top), true));
                    // Here the rounded top right corner bends down onto the right edge.
                    pathFigure.Segments.Add(new BezierSegment(new Point(ConstraintRect.Right - radiusX, ConstraintRect.Top), ConstraintRect.TopRight, new Point(ConstraintRect.Right, ConstraintRect.Top + radiusY), true));
                }

                // Move to next line
                if(SquareBottomRight)
                    pathFigure.Segments.Add(new LineSegment(ConstraintRect.BottomRight, true));
                else
                {
                    // The path runs down the right edge until radiusY above the bottom.
                    pathFigure.Segments.Add(new LineSegment(new Point(ConstraintRect.Right, ConstraintRect.Bottom - radiusY), true));
                    // This curve brings the right edge round onto the bottom edge.
                    pathFigure.Segments.Add(new BezierSegment(new Point(ConstraintRect.Right, ConstraintRect.Bottom - radiusY), ConstraintRect.BottomRight, new Point(ConstraintRect.Right - radiusX, ConstraintRect.Bottom), true));
                }

                // Move to next line
                if(SquareBottomLeft)
                    pathFigure.Segments.Add(new LineSegment(ConstraintRect.BottomLeft, true));
                else
                {
                    // The path runs along the bottom until radiusX from the left edge.
                    pathFigure.Segments.Add(new LineSegment(new Point(ConstraintRect.Left + radiusX, ConstraintRect.Bottom), true));
                    // When the top left corner is rounded, this curve ends at the start point, and
                    // IsClosed draws the last join.
                    pathFigure.Segments.Add(new BezierSegment(new Point(ConstraintRect.Left + radiusX, ConstraintRect.Bottom), ConstraintRect.BottomLeft, new Point(ConstraintRect.Left, ConstraintRect.Bottom - radiusY), true));
                }
            }
            else
            {
                // Normal rectangle construction
                pathFigure.StartPoint = ConstraintRect.TopLeft;
                // With both radii at zero, all Square flags are ignored and a plain four-corner
                // path is drawn.
                pathFigure.Segments.Add(new LineSegment(ConstraintRect.TopRight, true));
                pathFigure.Segments.Add(new LineSegment(ConstraintRect.BottomRight, true));
                pathFigure.Segments.Add(new LineSegment(ConstraintRect.BottomLeft, true));
            }

            // The geometry is returned unfrozen, so it can still be changed.
            pathGeometry.Figures.Add(pathFigure);
            return pathGeometry;
        }
    }
}
