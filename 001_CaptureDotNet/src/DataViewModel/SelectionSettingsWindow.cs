/*
 * Holds window-capture settings: how the target window is chosen, how its size is picked, and a
 * fixed size in BindableSize that defaults to 800 by 600. IsActiveWindow presents
 * WindowSelectionType as a bool for binding, and turning it on also forces the actual-size option.
 * Clone deep-copies the size so that copies can be edited independently.
 */
using System;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.DataViewModel
{
    [GenerateInteropDataObject]
    public class BindableSize : ViewModelBase
    {
        private int _width = 800;
        private int _height = 600;

        public int Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        public int Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }

        public BindableSize Clone()
        {
            // A shallow copy is enough here because the only fields are two ints.
            return (BindableSize) MemberwiseClone();
        }
    }

    [Serializable]
    [GenerateInteropDataObject]
    public class SelectionSettingsWindow : SelectionSettings
    {
        private WindowSelectionType _windowSelectionType = WindowSelectionType.WindowSelectionPrompt;
        private WindowSizeSelectionType _windowSizeSelectionType;
        /// <summary>
        /// Binary serialization does not keep this field, so after deserialization the getter
        /// recreates an 800 by 600 default.
        /// </summary>
        [NonSerialized]
        private BindableSize _windowSize;

        public WindowSelectionType WindowSelectionType
        {
            get { return _windowSelectionType; }
            set
            {
                if (SetProperty(ref _windowSelectionType, value))
                    OnPropertyChanged(nameof(IsActiveWindow));
            }
        }

        public WindowSizeSelectionType WindowSizeSelectionType
        {
            get { return _windowSizeSelectionType; }
            set { SetProperty(ref _windowSizeSelectionType, value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        [CodeGenerationIgnore]
        public bool IsActiveWindow
        {
            get { return _windowSelectionType == WindowSelectionType.WindowSelectionActive; }
            set
            {
                WindowSelectionType = value ? WindowSelectionType.WindowSelectionActive : WindowSelectionType.WindowSelectionPrompt;
                // Only this path ties the size type to the active window. Setting
                // WindowSelectionType to active directly leaves WindowSizeSelectionType unchanged.
                if (WindowSelectionType == WindowSelectionType.WindowSelectionActive)
                    WindowSizeSelectionType = WindowSizeSelectionType.WindowSizeSelectionActual;
            }
        }

        public BindableSize WindowSize
        {
            // Lazy creation writes the field directly, so the first read raises no change
            // notification.
            get { return _windowSize ?? (_windowSize = new BindableSize()); }
            set { SetProperty(ref _windowSize, value); }
        }


        public override SelectionSettings Clone()
        {
            SelectionSettingsWindow o = (SelectionSettingsWindow) base.Clone();
            o.WindowSize = WindowSize.Clone();
            return o;
        }
    }
}
