/*
 * Code-behind that only loads this user control's XAML; ArrowOperation then sizes and rotates each
 * instance as the user drags.
 */
using System.Windows.Controls;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public partial class AnnotationArrow : UserControl
    {
        public AnnotationArrow()
        {
            InitializeComponent();
        }
    }
}
