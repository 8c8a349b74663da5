// Stand-in for WPFCommonControls.ViewModels.RectangleViewModel: a rectangle that bindings can follow.
using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
	public class RectangleViewModel : ViewModelBase
	{
		private Rect _rect;

		public Rect Rect
		{
			get => _rect;
			set => SetProperty(ref _rect, value);
		}
	}
}
