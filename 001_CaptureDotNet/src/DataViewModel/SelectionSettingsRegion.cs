/*
 * Holds the settings for capturing a fixed screen region: how the region is chosen, the rectangle
 * itself, and whether a position has been set. Each change raises a notification through
 * SetProperty. Clone deep-copies the rectangle. SelectRegionCommand closes any open WPF popups,
 * sets SetPosition and then asks the capture controller to select the region.
 */
using CodeGeneration;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using WPFCommonViewModel.ViewModel;
using CaptureDotNet.CaptureWindow;
using WPFCommonViewModel.Command;

namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject]
    public class SelectionSettingsRegion : SelectionSettings
    {
        private RegionSelectionType _regionSelectionType;
        /// <summary>
        /// Binary serialization does not keep this field, so after deserialization the Region
        /// getter recreates a default rectangle.
        /// </summary>
        [NonSerialized]
        private BindableRect _region;
        private bool _setPosition;
        [NonSerialized]
        private RelayCommand _selectRegionCommand;

        public RegionSelectionType RegionSelectionType
        {
            get { return _regionSelectionType; }
            set { SetProperty(ref _regionSelectionType, value); }
        }

        public BindableRect Region
        {
            // Lazy creation goes through the setter, so the first read also raises a change
            // notification for Region.
            get { return _region ?? (Region = new BindableRect()); }
            set { SetProperty(ref _region, value); }
        }

        public bool SetPosition
        {
            get { return _setPosition; }
            set { SetProperty(ref _setPosition, value); }
        }

        public override SelectionSettings Clone()
        {
            SelectionSettingsRegion o = (SelectionSettingsRegion) base.Clone();
            // Replaces the Region that the base clone carries with a copy, so edits to one
            // rectangle do not show in the other.
            o.Region = Region.Clone();
            return o;
        }

        private void CloseOpenPopups()
        {
            // Takes every WPF presentation source backed by an HWND, keeps each root visual whose
            // parent is a Popup, and closes the ones that are open. ToList gathers all of them
            // before any is closed and supplies the ForEach call.
            PresentationSource.CurrentSources.OfType<HwndSource>().Select(h => h.RootVisual).OfType<FrameworkElement>().Select(f => f.Parent).OfType<Popup>().Where(p => p.IsOpen)
                .ToList().ForEach(p => p.IsOpen = false);
        }


        [System.Xml.Serialization.XmlIgnore]
        public RelayCommand SelectRegionCommand
        {
            get
            {
                return _selectRegionCommand ?? (_selectRegionCommand = new RelayCommand(delegate
                {
                    // The order matters: popups are closed first, then SetPosition is set, and
                    // only then is the controller called.
                    CloseOpenPopups();
                    SetPosition = true;
                    CaptureViewModel.Instance().CaptureController.SelectFixedRegion();
                }));
            }
        }

    }
}
