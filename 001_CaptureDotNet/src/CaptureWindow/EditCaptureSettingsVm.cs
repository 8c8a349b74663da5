/*
 * View model for a window that edits capture settings, bound to the object returned by
 * settings.Clone() rather than to the settings passed in. The constructor picks the starting tab
 * from the capture mode and subscribes to webcam and microphone change events on the hardware
 * devices. OnWindowClosing removes those subscriptions, so it must be called when the window
 * closes. Choosing a tab, directly or through ChangeCaptureTypeCommand, writes the matching
 * CaptureMode and runs MakeValid to trim share destinations, effects and selection mode for that
 * mode. Several properties and commands are forwarded from the CaptureViewModel, and the webcam
 * popup trims the clip-shape list once when rounded corners are not supported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using CaptureDotNet.Capture_UI;
using CaptureDotNet.Capture_UI.Properties;
using CaptureDotNet.RecorderUI.PreviewWindow;
using SnagitCommonDotNet;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Size = System.Windows.Size;

// ReSharper disable once CheckNamespace
namespace CaptureDotNet.CaptureWindow
{
   /// <summary>
   /// Manages the Edit Capture Settings window.
   /// </summary>
   internal sealed class EditCaptureSettingsVm : ViewModelBase
   {
      public EditCaptureSettingsVm(CaptureViewModel captureVm, IHardwareDevices devices, CaptureSettings settings, 
         IOutputManager outputManager, ICameraPreviewInterop camPreviewIntrop)
      {
         _captureVm = captureVm;
         _devices = devices;
         CaptureSettings = settings.Clone();
         _outputManager = outputManager;
         _camPreviewIntrop = camPreviewIntrop;

         // The tab index is the CaptureMode value cast to int, and the SelectedTabIndex setter
         // casts it back, so tab order must follow the enum. Writing the field directly skips
         // SetProperty, so MakeValid does not run on construction.
         _selectedTabIndex = (int)CaptureSettings.CaptureMode;

         // These handlers keep this view model reachable from the devices object until
         // OnWindowClosing unsubscribes them.
         _devices.WebcamsUpdated += OnWebcamsUpdated;
         _devices.MicrophonesUpdated += OnMicrophonesUpdated;
      }

      /// <summary>
      /// Erase outward references for garbage collection
      /// </summary>
      public void OnWindowClosing()
      {
         _devices.WebcamsUpdated -= OnWebcamsUpdated;
         _devices.MicrophonesUpdated -= OnMicrophonesUpdated;
      }

      private void OnWebcamsUpdated(object sender, EventArgs e)
      {
         // When the last webcam disappears, StartWebcam is turned off so the settings do not ask
         // for a camera that is gone.
         if (!_devices.WebcamsAvailable)
         {
            CaptureSettings.StartWebcam = false;
         }
         // Webcams and WebcamsAvailable are computed from the devices and have no backing field,
         // so they are refreshed by name here.
         OnPropertyChanged("WebcamsAvailable");
         OnPropertyChanged("Webcams");
      }

      private void OnMicrophonesUpdated(object sender, EventArgs e)
      {
         OnPropertyChanged("Microphones");
         OnPropertyChanged("MicrophonesAvailable");
      }

      public CaptureSettings CaptureSettings
      {
         get => _captureSettings;
         set => SetProperty(ref _captureSettings, value);
      }

      public bool EnableCamera
      {
         get => _enableCamera;
         set
         {
            // Only a real change to false clears StartWebcam; turning the camera on leaves
            // StartWebcam as it was.
            if (SetProperty(ref _enableCamera, value) && !value)
            {
               CaptureSettings.StartWebcam = false;
            }
         }
      }

      public ObservableCollection<HardwareDeviceInfo> Webcams => _devices.Webcams;
      /// <summary>
      /// With a null collection, Count is null and null &gt; 0 is false, so no webcams and no list
      /// read the same.
      /// </summary>
      public bool WebcamsAvailable => Webcams?.Count > 0;
      public ObservableCollection<HardwareDeviceInfo> Microphones => _devices.Microphones;
      public bool MicrophonesAvailable => Microphones?.Count > 0;
      public string LocalizedDateTimeFormat => _captureVm.LocalizedDateTimeFormat;
      public string LocalizedTimeFormat => _captureVm.LocalizedTimeFormat;
      public bool IsSystemAudioAllowed => _captureVm.IsSystemAudioAllowed;
      public bool IsDeviceAudioAllowed => _captureVm.IsDeviceAudioAllowed;
      public ProgramOutputManager ProgramManager => _captureVm.ProgramManager;
      public ObservableCollection<MenuItemVm> AllInOneSelectionTypes
      {
         get => _allinOneSelectionTypes;
         set => SetProperty(ref _allinOneSelectionTypes, value);
      }

      public ObservableCollection<MenuItemVm> ImageSelectionTypes
      {
         get => _imageSelectionTypes;
         set => SetProperty(ref _imageSelectionTypes, value);
      }

      public ObservableCollection<MenuItemVm> VideoSelectionTypes
      {
         get => _videoSelectionTypes;
         set => SetProperty(ref _videoSelectionTypes, value);
      }

      public ObservableCollection<MenuItemVm> OpenInLocations
      {
         get => _openInLocations;
         set => SetProperty(ref _openInLocations, value);
      }

      public OutputsViewModel OutputsVm => _outputManager.ViewModel;

      public int SelectedTabIndex
      {
         get => _selectedTabIndex;         
         set
         {
            // MakeValid runs only when the index actually changes; setting the current tab again
            // does nothing.
            if (SetProperty(ref _selectedTabIndex, value))
            {
               CaptureSettings.CaptureMode = (CaptureMode) value;
               MakeValid(CaptureSettings);
            }
         }
      }

      /// <summary>
      /// Command thrown by the Capture->Image hotkey to update the tab selection to the specified
      /// capture mode.
      /// </summary>
      public ICommand ChangeCaptureTypeCommand
      {
         get
         {
            return _changeCaptureTypeCommand ?? (_changeCaptureTypeCommand = new RelayCommand<CaptureMode>(mode =>
            {
               // An unknown mode assigns the current index back, which SetProperty treats as no
               // change, so nothing is revalidated.
               SelectedTabIndex = mode switch
               {
                  CaptureMode.CaptureModeAllInOne => 0,
                  CaptureMode.CaptureModeImage => 1,
                  CaptureMode.CaptureModeVideo => 2,
                  _ => SelectedTabIndex
               };
            }));
         }
      }

      /// <summary>
      /// Make an impossible capture settings state valid.
      /// </summary>
      private void MakeValid(CaptureSettings settings)
      {
         // AllInOne also maps to Video here, but its branch clears the destinations, so docType
         // only filters destinations in Video and Image modes.
         DocumentShareType docType = settings.CaptureMode == CaptureMode.CaptureModeImage
            ? DocumentShareType.Image
            : DocumentShareType.Video;

         if (settings.CaptureMode == CaptureMode.CaptureModeAllInOne)
         {
            // All-In-One: Region selection only, no share destinations, no effects.
            settings.SelectionMode = SelectionMode.SelectionModeRegion;
            settings.ShareDestinationIds.Clear();
            settings.CaptureEffects.Clear();
         }
         else
         {
            // Remove any non-supported share destinations.
            foreach (var id in settings.ShareDestinationIds.Where(id => !_outputManager.IdSupportsDocType(id, docType)).ToList())
            {
               settings.ShareDestinationIds.Remove(id);
            }

            // If capturing video, then the current selection type must be available for video.
            if (settings.CaptureMode == CaptureMode.CaptureModeVideo && VideoSelectionTypes != null
                                                             && !VideoSelectionTypes.Any(vm => settings.SelectionMode.Equals(vm.CommandParameter)))
            {
               settings.SelectionMode = SelectionMode.SelectionModeRegion;
            }
         }
         // After switching to All-In-One both lists were cleared, so they end with exactly the
         // None destination and one default effect.
         if (settings.ShareDestinationIds.Count == 0)
         {
            // The minimum share destination is None
            settings.ShareDestinationIds.Add(OutputViewModel.None.OutputId);
         }
         // Likewise an empty effects list ends with a single default entry; the effects the user
         // chose are kept.
         if (settings.CaptureEffects.Count == 0)
         {
            // The minimum number of effects is 1
            settings.CaptureEffects.Add(new EffectSettings());
         }
      }

      public ICommand KeepCursorEffectsPopupOpenCommand
      {
         get
         {
            return _keepCursorEffectsPopupOpenCommand
                   ?? (_keepCursorEffectsPopupOpenCommand = new RelayCommand<bool>(staysOpen =>
                   {
                      KeepCursorEffectsPopupOpen = staysOpen;
                   }));
         }
      }

      public bool KeepCursorEffectsPopupOpen
      {
         get => _keepCursorEffectsPopupOpen;
         set => SetProperty(ref _keepCursorEffectsPopupOpen, value);
      }

      public ICommand WebcamPopupOpenedCommand => _webcamPopupOpenedCommand ??= new RelayCommand(OnWebcamPopupOpened);
          
      private void OnWebcamPopupOpened()
      {
         // The interop is queried only on the first popup opening; later openings reuse the cached
         // answer.
         _cornerRadiusSupported ??= _camPreviewIntrop.CornerRadiusSupported();
         // Pruning happens at most once: with 5 shapes and 2 allowed, Circle, RoundedRectangle and
         // RoundedSquare are removed, and later openings see Count 2 and skip.
         if (_cornerRadiusSupported == false && SupportedClipShapes.Count > _clipShapesWithoutCornerRadius.Count())
         {
            //remove the clip shapes that are not supported and revert to rectangle
            foreach (PreviewClipShape clipShape in SupportedClipShapes.Where(s => !_clipShapesWithoutCornerRadius.Contains(s)).ToList())
            {
               SupportedClipShapes.Remove(clipShape);
            }
            // A PipShape that was just removed falls back to Rectangle, so the selection always
            // names a shape still in the list.
            CaptureSettings.PipShape = SupportedClipShapes.Contains(CaptureSettings.PipShape) ? CaptureSettings.PipShape : PreviewClipShape.Rectangle;
            
         }
      }

      // Forward these commands to the CaptureViewModel
      public ICommand ShowTimeDelayCaptureHelpCommand => _captureVm.ShowTimeDelayCaptureHelpCommand;  
   
      public ICommand UpdateAllInOneVideoSettingsCommand { get; } = null; // Returns "Open artifact panel" in allinone mode. Nulled out here since we don't support that. 
      // Mouse track features not supported in Camtasia yet, so null them here. 
      public ICommand TrackCaptureCursorToggleCommand { get; } = null; 
      public ICommand TrackScreenDrawToggledCommand { get; } = null;
      public ICommand TrackCursorHighlightToggleCommand { get; } = null;
      public ICommand TrackCursorHighlightColorSelectedCommand { get; } = null;
      public ICommand TrackCursorAnimationToggleCommand { get; } = null;
      public ICommand TrackCursorAnimationColorSelectedCommand { get; } = null;

      #region Private data members
      private readonly CaptureViewModel _captureVm;
      private readonly IHardwareDevices _devices;
      private readonly IOutputManager _outputManager;
      private readonly ICameraPreviewInterop _camPreviewIntrop;
      private CaptureSettings _captureSettings;
      private bool _enableCamera;
      private ObservableCollection<MenuItemVm> _allinOneSelectionTypes;
      private ObservableCollection<MenuItemVm> _imageSelectionTypes;
      private ObservableCollection<MenuItemVm> _videoSelectionTypes;
      private ObservableCollection<MenuItemVm> _openInLocations;
      private int _selectedTabIndex;
      private ICommand _changeCaptureTypeCommand;
      private ICommand _keepCursorEffectsPopupOpenCommand;
      private bool _keepCursorEffectsPopupOpen;
      private ICommand _webcamPopupOpenedCommand;
      private bool? _cornerRadiusSupported;
      /// <summary>
      /// The shapes that remain available when the camera preview cannot draw rounded corners.
      /// </summary>
      private readonly IEnumerable<PreviewClipShape> _clipShapesWithoutCornerRadius = new List<PreviewClipShape>()
      {
         PreviewClipShape.Rectangle,
         PreviewClipShape.Square,
      };
      /// <summary>
      /// Starts with all five shapes; OnWebcamPopupOpened is the only code that removes any, and
      /// nothing adds them back.
      /// </summary>
      public ObservableCollection<PreviewClipShape> SupportedClipShapes { get; } = new ObservableCollection<PreviewClipShape>()
      {
         PreviewClipShape.Circle,
         PreviewClipShape.Rectangle,
         PreviewClipShape.RoundedRectangle,
         PreviewClipShape.Square,
         PreviewClipShape.RoundedSquare,
      };

      #endregion
   }
}
