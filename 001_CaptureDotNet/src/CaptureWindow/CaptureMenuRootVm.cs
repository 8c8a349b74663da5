using System.Collections.ObjectModel;
using System.Windows.Input;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.CaptureWindow
{
   /// <summary>
   /// One root menu per capture effect, with its title, its item list and the edit button for that
   /// effect.
   /// </summary>
   public class CaptureMenuRootVm : ViewModelBase
   {
      public string Header
      {
         get => _header;
         set => SetProperty(ref _header, value);
      }

      public ObservableCollection<MenuItemVm> Items
      {
         get => _items;
         set => SetProperty(ref _items, value);
      }

      /// <summary>
      /// This ButtonDataContext, Command and CommandParameter is not currently used for any other vm. This currently
      /// is only used to allow editing of the underlying effect. This allows the "edit Effects" button. By default this
      /// data model will be a "no effect" which does not support additional settings
      /// </summary>
      public object ButtonDataContext
      {
         get => _buttonDataContext;
         set => SetProperty(ref _buttonDataContext, value);
      }

      public ICommand ButtonCommand
      {
         get => _buttonCommand;
         set => SetProperty(ref _buttonCommand, value);
      }

      public object ButtonCommandParameter
      {
         get => _buttonCommandParameter;
         set => SetProperty(ref _buttonCommandParameter, value);
      }

      /// <summary>
      /// Set through the effect's KeepControlOpenCommand so the popup can stay open while the
      /// effect's settings are edited.
      /// </summary>
      public bool PopupStaysOpen
      {
         get => _popupStaysOpen;
         set => SetProperty(ref _popupStaysOpen, value);
      }

      private string _header;
      private ObservableCollection<MenuItemVm> _items;
      private object _buttonDataContext;
      private ICommand _buttonCommand;
      private object _buttonCommandParameter;
      private bool _popupStaysOpen;
   }
}
