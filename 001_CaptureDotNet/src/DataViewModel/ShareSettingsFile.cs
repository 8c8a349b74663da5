/*
 * Holds where and how a capture is saved to disk: three output-mode flags (prompt, fixed name,
 * auto name), the fixed file name, the target folder, and whether the last folder is reused. The
 * constructor fills in the user's documents folder and a default fixed name. BrowseFolderCommand
 * lets the user pick a folder through a folder-picker dialog. ShowAutoNameDialogCommand passes the
 * owning CaptureSettings' id and auto-name settings to the capture controller, so
 * ParentCaptureSettings must be set before that command runs.
 */
using System;
using CaptureDotNet.CaptureWindow;
using CodeGeneration;
using System.Xml.Serialization;
using Microsoft.WindowsAPICodePack.Dialogs;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;


namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject]
    public class ShareSettingsFile : ViewModelBase
    {
        /// <summary>
        /// this item will automatically be setted when the ShareSettingsFile is part of the capture settings
        /// </summary>
        private CaptureSettings _parentCaptureSettings;
        private bool _fileOutputFixed;
        private string _fixedName;
        /// <summary>
        /// The three output-mode flags are separate bools, and no setter clears the others. The
        /// defaults select prompt.
        /// </summary>
        private bool _fileOutputPrompt = true;
        private bool _fileOutputAutoName;
        private bool _useLastFolder = true;
        private string _folderName;
        [NonSerialized]
        private RelayCommand _browseFolderCommand;
        [NonSerialized]
        private RelayCommand _showAutoNameDialogCommand;

        public ShareSettingsFile()
        {
            // Environment.SpecialFolder.Personal resolves to the current user's documents folder.
            FolderName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            FixedName = "SNAGIT";
        }

        public ShareSettingsFile Clone()
        {
            ShareSettingsFile o = (ShareSettingsFile)MemberwiseClone();
            // The command delegates read and write this instance's FolderName and
            // ParentCaptureSettings. Clearing them makes the clone build its own commands on first
            // access instead of acting on the original. The parent reference itself stays shared.
            o._showAutoNameDialogCommand = null;
            o._browseFolderCommand = null;
            return o;
        }

        [XmlIgnore]
        [CodeGenerationIgnore]
        public CaptureSettings ParentCaptureSettings
        {
            get { return _parentCaptureSettings; }
            set { SetProperty(ref _parentCaptureSettings, value); }
        }

        /// <summary>
        /// Prompt where to save the file
        /// </summary>
        public bool FileOutputPrompt
        {
            get { return _fileOutputPrompt; }
            set { SetProperty(ref _fileOutputPrompt, value); }
        }

        /// <summary>
        /// save to the fixed name
        /// </summary>
        public bool FileOutputFixed
        {
            get { return _fileOutputFixed; }
            set { SetProperty(ref _fileOutputFixed, value); }
        }

        /// <summary>
        /// the fixed file name
        /// </summary>
        public string FixedName
        {
            get { return _fixedName; }
            set { SetProperty(ref _fixedName, value); }
        }

        /// <summary>
        /// save using the auto naming settings
        /// </summary>
        public bool FileOutputAutoName
        {
            get { return _fileOutputAutoName; }
            set { SetProperty(ref _fileOutputAutoName, value); }
        }

        /// <summary>
        /// use the last folder to save the file
        /// </summary>
        public bool UseLastFolder
        {
            get { return _useLastFolder; }
            set { SetProperty(ref _useLastFolder, value); }
        }

        /// <summary>
        /// the fixed folder to save to (only from the options dialog)
        /// </summary>
        public string FolderName
        {
            get { return _folderName; }
            set { SetProperty(ref _folderName, value); }
        }


        [XmlIgnore]
        public RelayCommand BrowseFolderCommand
        {
            get
            {
                return _browseFolderCommand ?? (_browseFolderCommand = new RelayCommand(delegate
                {
                    using (var folderSelectDialog = new CommonOpenFileDialog())
                    {
                        // In folder-picker mode with a single selection, FileName holds the chosen
                        // folder path. The dialog opens at the current FolderName.
                        folderSelectDialog.IsFolderPicker = true;
                        folderSelectDialog.Multiselect = false;
                        folderSelectDialog.InitialDirectory = FolderName;
                        // Only an OK result changes FolderName, so cancelling leaves it as it was.
                        // The using block disposes the dialog either way.
                        if (folderSelectDialog.ShowDialog() == CommonFileDialogResult.Ok)
                        {
                            FolderName = folderSelectDialog.FileName;
                        }
                    }
                }));
            }
        }

        [XmlIgnore]
        public RelayCommand ShowAutoNameDialogCommand
        {
            get
            {
                return _showAutoNameDialogCommand ?? (_showAutoNameDialogCommand = new RelayCommand(delegate
                        {
                            // If ParentCaptureSettings is null, this line throws a
                            // NullReferenceException when the command runs.
                            CaptureViewModel.Instance().CaptureController.ShowAutoNamingDialog(ParentCaptureSettings.Id, ParentCaptureSettings.ShareAutoNameSettings);
                        }));
            }
        }
    }
}
