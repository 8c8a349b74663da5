// Stand-in for WPFCommonControls.CustomShapes.PointingSquaredRectangle: a plain rectangle shape.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonControls.CustomShapes
{
	/// <summary>
	/// Its geometry is a rectangle from the origin spanning ActualWidth by ActualHeight.
	/// </summary>
	public class PointingSquaredRectangle : Shape
	{
		protected override Geometry DefiningGeometry => new RectangleGeometry(new Rect(0, 0, ActualWidth, ActualHeight));
	}
}
