/*
 * Code-behind that loads this user control's markup and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace CaptureDotNet.RecorderUI.ScreenDraw
{
    public partial class AnnotationStep : UserControl
    {
        public AnnotationStep()
        {
            InitializeComponent();
        }
    }
}
