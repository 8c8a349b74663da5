/*
 * Code-behind for the progress window variant that also shows an image, bound to the same view
 * model type.
 */
using System.Windows;

namespace CaptureDotNet.ProgressWindow
{
    /// <summary>
    ///     Interaction logic for ProgressWindowWithImage.xaml
    /// </summary>
    public partial class ProgressWindowWithImage
    {
        public ProgressWindowWithImage(ProgressWindowVm progressWindowViewModel)
        {
            InitializeComponent();
            DataContext = progressWindowViewModel;
        }
    }
}
