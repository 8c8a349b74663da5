/*
 * Holds the settings for a scrolling-window capture: how the window is chosen and whether
 * scrolling starts from the top-left. IsActiveWindow is a bool view of WindowSelectionType for
 * binding. It stays in step because its notification is raised whenever the selection type
 * actually changes.
 */
using CodeGeneration;

namespace CaptureDotNet.DataViewModel
{
    [GenerateInteropDataObject]
    public class SelectionSettingsScrollingWindow : SelectionSettings
    {
        private WindowSelectionType _windowSelectionType = WindowSelectionType.WindowSelectionPrompt;
        private bool _scrollFromTopLeft;

        public WindowSelectionType WindowSelectionType
        {
            get { return _windowSelectionType; }
            set
            {
                if (SetProperty(ref _windowSelectionType, value))
                    OnPropertyChanged(nameof(IsActiveWindow));
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [CodeGenerationIgnore]
        public bool IsActiveWindow
        {
            get { return _windowSelectionType == WindowSelectionType.WindowSelectionActive; }
            // False maps to the prompt type, so any other selection type set earlier is replaced.
            set { WindowSelectionType = value ? WindowSelectionType.WindowSelectionActive : WindowSelectionType.WindowSelectionPrompt; }
        }

        public bool ScrollFromTopLeft
        {
            get { return _scrollFromTopLeft; }
            set { SetProperty(ref _scrollFromTopLeft, value); }
        }
    }
}
