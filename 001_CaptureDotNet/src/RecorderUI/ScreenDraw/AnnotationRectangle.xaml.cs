/*
 * Code-behind for a user control whose content is defined entirely in its XAML, which the
 * constructor loads.
 */
using System.Windows.Controls;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public partial class AnnotationRectangle : UserControl
    {
        public AnnotationRectangle()
        {
            InitializeComponent();
        }
    }
}
