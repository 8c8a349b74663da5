/*
 * Draws a rectangle shape whose fill always covers the whole geometry, while its outline is drawn
 * only along the edges switched on by four boolean properties. GetConstraintRect places the
 * drawing rectangle half a stroke inside each shown edge and flush with the bounds on each hidden
 * edge. UpdatePaths takes the base path, keeps it as the fill geometry, and cuts it into separate
 * open figures, one per edge and one per rounded corner, to form the stroke geometry. OnRender
 * then draws the fill and the stroke from these two stored geometries.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using System.Windows.Controls;

namespace CaptureDotNet
{
	public class ActuatingEdgesSquaredRectangle : SquaredRectangle
	{
		#region Members
		/// <summary>
		/// Each edge flag defaults to true, so all four edges are stroked until one is turned off.
		/// AffectsRender makes any change to a flag invalidate rendering.
		/// </summary>
		public static readonly DependencyProperty ShowTopStrokeProperty = DependencyProperty.Register("ShowTopStroke", typeof(bool), typeof(ActuatingEdgesSquaredRectangle),
																					  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty ShowRightStrokeProperty = DependencyProperty.Register("ShowRightStroke", typeof(bool), typeof(ActuatingEdgesSquaredRectangle),
																							  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty ShowBottomStrokeProperty = DependencyProperty.Register("ShowBottomStroke", typeof(bool), typeof(ActuatingEdgesSquaredRectangle),
																							  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));
		public static readonly DependencyProperty ShowLeftStrokeProperty = DependencyProperty.Register("ShowLeftStroke", typeof(bool), typeof(ActuatingEdgesSquaredRectangle),
																							  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

		/// <summary>
		/// Holds only the visible edge and corner figures, rebuilt by UpdatePaths; it is drawn with
		/// the pen but never filled.
		/// </summary>
		protected Geometry SquaredRectangleStrokeGeometry;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ActuatingEdgesSquaredRectangle"/> class.
		/// </summary>
		public ActuatingEdgesSquaredRectangle()
			: base()
		{
			this.Stretch = Stretch.Fill;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Determines whether to show the top edge.
		/// </summary>
		public bool ShowTopStroke
		{
			get { return (bool)this.GetValue(ShowTopStrokeProperty); }
			set { this.SetValue(ShowTopStrokeProperty, value); }
		}

		/// <summary>
		/// Determines whether to show the right edge.
		/// </summary>
		public bool ShowRightStroke
		{
			get { return (bool)this.GetValue(ShowRightStrokeProperty); }
			set { this.SetValue(ShowRightStrokeProperty, value); }
		}

		/// <summary>
		/// Determines whether to show the bottom edge.
		/// </summary>
		public bool ShowBottomStroke
		{
			get { return (bool)this.GetValue(ShowBottomStrokeProperty); }
			set { this.SetValue(ShowBottomStrokeProperty, value); }
		}

		/// <summary>
		/// Determines whether to show the left edge.
		/// </summary>
		public bool ShowLeftStroke
		{
			get { return (bool)this.GetValue(ShowLeftStrokeProperty); }
			set { this.SetValue(ShowLeftStrokeProperty, value); }
		}
		#endregion

		#region Overrides
		protected override void OnRender( DrawingContext drawingContext )
		{
			// The fill uses no pen and the full geometry, so hiding an edge never removes fill;
			// the partial stroke is drawn afterwards, on top of it.
			drawingContext.DrawGeometry( this.Fill, null, this.SquaredRectangleGeometry );
			drawingContext.DrawGeometry( null, this.StrokePen, this.SquaredRectangleStrokeGeometry );
		}
		#endregion

		#region Methods
		/// <summary>
		/// Calculate the constraint rectangle to be used for drawing the inner rectangle.
		/// </summary>
		/// <param name="finalSize">Total size available for this element to render in.</param>
		/// <returns>The inner rectangle for drawing the shape.</returns>
		protected override Rect GetConstraintRect( Size finalSize )
		{
			// Calculate the top left corner.
			double strokeThickness = this.GetStrokeThickness();
			// Shown edges are inset by half the stroke so the pen's outer half stays inside the
			// element; for example, thickness 4 on a 100x50 size with all edges shown gives x=2,
			// y=2, width 96, height 46.
			double strokeThicknessHalfSize = strokeThickness / 2.0;
			double x = strokeThicknessHalfSize;
			double y = strokeThicknessHalfSize;

			// Calculate the size.
			double width = Math.Max(0.0, finalSize.Width - strokeThickness);
			// Clamped at zero, so a size smaller than the stroke thickness gives an empty
			// rectangle rather than a negative one.
			double height = Math.Max(0.0, finalSize.Height - strokeThickness);

			// A hidden left edge moves x to 0 and adds the half stroke back to the width; with the
			// example above this gives x=0 and width 98, so the shape reaches the left bound.
			if (!this.ShowLeftStroke)
			{
				x = 0.0;
				width += strokeThicknessHalfSize;
			}

			if (!this.ShowTopStroke )
			{
				y = 0.0;
				height += strokeThicknessHalfSize;
			}

			// A hidden right edge keeps x and widens by half a stroke; with x=2 the width becomes
			// 98, so the right side lands on the 100 bound.
			if (!this.ShowRightStroke)
			{
				width += strokeThicknessHalfSize;
			}

			if (!this.ShowBottomStroke)
			{
				height += strokeThicknessHalfSize;
			}

			return new Rect( x, y, width, height );
		}

		/// <summary>
		/// Updates the geometries used to draw the squared rectangle based on currently available area.
		/// </summary>
		protected override void UpdatePaths()
		{
			// Both geometries come from the same path, so the stroke figures line up with the
			// fill.
			PathGeometry pathGeometry = this.GetPath();
			this.SquaredRectangleGeometry = pathGeometry;
			this.SquaredRectangleStrokeGeometry = GetStrokePathFromPath( pathGeometry );
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Returns the point where the segment at currentSegmentIndex begins: the figure's start
		/// point for index 0, otherwise the end point of the previous segment. An empty figure
		/// throws.
		/// </summary>
		private static Point GetLastPointInFigure( PathFigure pathFigure, int currentSegmentIndex )
		{
			if (pathFigure.Segments.Count == 0)
			{
				throw new System.IndexOutOfRangeException();
			}

			if (currentSegmentIndex == 0)
			{
				return pathFigure.StartPoint;
			}

			// The previous index wraps around the segment count; with 8 segments, index 9 looks at
			// segment 0, and index -1 gives -2, an offset of 2 and segment 6.
			int index = currentSegmentIndex - 1;
			if (index >= pathFigure.Segments.Count)
			{
				index = index % pathFigure.Segments.Count;
			}
			else if (index < 0)
			{
				int offset = Math.Abs(index % pathFigure.Segments.Count);
				index = pathFigure.Segments.Count - offset;
			}
			PathSegment pathSegment = pathFigure.Segments[index];
			// Only lines and cubic Beziers are read, through their final point; any other segment
			// type throws.
			if (pathSegment is LineSegment)
			{
				return (pathSegment as LineSegment).Point;
			}
			else if (pathSegment is BezierSegment)
			{
				return (pathSegment as BezierSegment).Point3;
			}

			throw new Exception("Expected only line a bezier segments");
		}

		/// <summary>
		/// Converts a path into stroke paths based on which edges are enabled.
		/// </summary>
		/// <param name="pathGeometry">The path to convert</param>
		/// <returns>A new PathGeometry that is actually a group of figures containing paths.</returns>
		private PathGeometry GetStrokePathFromPath(PathGeometry pathGeometry)
		{
			PathGeometry newStrokes = new PathGeometry();
			// A null path or a path with no figures leaves the result empty, so nothing is
			// stroked. Only the first figure is read.
			if (pathGeometry != null && pathGeometry.Figures.Count > 0)
			{
				PathFigure pathFigure = pathGeometry.Figures[0];
				PathSegmentCollection pathSegments = pathFigure.Segments;
				int currentSegmentIndex = 0;
				// Corner segments are expected in the path only when both radii are positive;
				// otherwise the walk below goes straight from edge to edge.
				bool hasRoundedCorner = (this.RadiusX > 0.0 && this.RadiusY > 0.0);

				PathFigure topLeftPathFigure = new PathFigure { IsClosed = false };
				PathFigure topEdgePathFigure = new PathFigure { IsClosed = false };
				PathFigure topRightPathFigure = new PathFigure { IsClosed = false };
				PathFigure rightEdgePathFigure = new PathFigure { IsClosed = false };
				PathFigure bottomRightPathFigure = new PathFigure { IsClosed = false };
				PathFigure bottomEdgePathFigure = new PathFigure { IsClosed = false };
				PathFigure bottomLeftPathFigure = new PathFigure { IsClosed = false };
				PathFigure leftEdgePathFigure = new PathFigure { IsClosed = false };

				// Segments are consumed in a fixed order: top-left corner, top edge, top-right
				// corner, right edge, bottom-right corner, bottom edge, bottom-left corner, then
				// the left edge. A corner takes a segment only when it is rounded and not squared;
				// otherwise its figure stays empty and the index does not advance.
				if (!this.SquareTopLeft)
				{
					if (hasRoundedCorner)
					{
						topLeftPathFigure.StartPoint = GetLastPointInFigure(pathFigure, currentSegmentIndex);
						topLeftPathFigure.Segments.Add(pathSegments[currentSegmentIndex]);
						currentSegmentIndex++;
					}
				}

				topEdgePathFigure.StartPoint = GetLastPointInFigure( pathFigure, currentSegmentIndex );
				topEdgePathFigure.Segments.Add( pathSegments[currentSegmentIndex] );
				currentSegmentIndex++;

				if (!this.SquareTopRight)
				{
					if (hasRoundedCorner)
					{
						topRightPathFigure.StartPoint = GetLastPointInFigure(pathFigure, currentSegmentIndex);
						topRightPathFigure.Segments.Add(pathSegments[currentSegmentIndex]);
						currentSegmentIndex++;
					}
				}

				rightEdgePathFigure.StartPoint = GetLastPointInFigure( pathFigure, currentSegmentIndex );
				rightEdgePathFigure.Segments.Add( pathSegments[currentSegmentIndex] );
				currentSegmentIndex++;

				if (!this.SquareBottomRight)
				{
					if (hasRoundedCorner)
					{
						bottomRightPathFigure.StartPoint = GetLastPointInFigure(pathFigure, currentSegmentIndex);
						bottomRightPathFigure.Segments.Add(pathSegments[currentSegmentIndex]);
						currentSegmentIndex++;
					}
				}

				bottomEdgePathFigure.StartPoint = GetLastPointInFigure( pathFigure, currentSegmentIndex );
				bottomEdgePathFigure.Segments.Add( pathSegments[currentSegmentIndex] );
				currentSegmentIndex++;

				if (!this.SquareBottomLeft)
				{
					if (hasRoundedCorner)
					{
						bottomLeftPathFigure.StartPoint = GetLastPointInFigure(pathFigure, currentSegmentIndex);
						bottomLeftPathFigure.Segments.Add(pathSegments[currentSegmentIndex]);
						currentSegmentIndex++;
					}
				}

				leftEdgePathFigure.StartPoint = GetLastPointInFigure( pathFigure, currentSegmentIndex );
				// The left edge is not read from the segments; it is rebuilt as a line back to the
				// figure's start point, which closes the outline without the figure being closed.
				leftEdgePathFigure.Segments.Add( new LineSegment( pathFigure.StartPoint, true ) );

				// A corner is stroked when either of its adjacent edges is shown, so a single
				// visible edge keeps its rounded ends.
				if (this.ShowLeftStroke || this.ShowTopStroke)
				{
					newStrokes.Figures.Add(topLeftPathFigure);
				}

				if (this.ShowTopStroke || this.ShowRightStroke)
				{
					newStrokes.Figures.Add(topRightPathFigure);
				}

				if (this.ShowRightStroke || this.ShowBottomStroke)
				{
					newStrokes.Figures.Add(bottomRightPathFigure);
				}

				if (this.ShowBottomStroke || this.ShowLeftStroke)
				{
					newStrokes.Figures.Add(bottomLeftPathFigure);
				}

				// Edges are added after the corners; each edge figure is open, so hidden
				// neighbours leave no joining stroke.
				if (this.ShowTopStroke)
				{
					newStrokes.Figures.Add( topEdgePathFigure );
				}

				if (this.ShowRightStroke)
				{
					newStrokes.Figures.Add( rightEdgePathFigure );
				}

				if (this.ShowBottomStroke)
				{
					newStrokes.Figures.Add( bottomEdgePathFigure );
				}

				if (this.ShowLeftStroke)
				{
					newStrokes.Figures.Add( leftEdgePathFigure );
				}
			}

			return newStrokes;
		}
		#endregion
	}
}
