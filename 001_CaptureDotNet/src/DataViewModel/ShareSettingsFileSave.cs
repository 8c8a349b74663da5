/*
 * Holds the file format options used when a capture is saved: the output file type, plus the bit
 * depth, subtype, quality, transparency, multipage and PDF settings that go with it. Setting
 * OutputFileType to a new value runs SetDefaults, which overwrites the dependent settings with
 * per-type defaults. Copy transfers every field from another instance without triggering those
 * defaults. FileSaveSettingsMenuRepresentation lazily builds a menu of file types whose items set
 * OutputFileType and relabel the header. Clone and Copy drop the cached menu so it is rebuilt for
 * the new state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CaptureDotNet.CaptureWindow;
using SnagitCommonDotNetRes;
using CodeGeneration;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;


namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject]
    public class ShareSettingsFileSave : ViewModelBase
    {
        /// <summary>
        /// The field initializer bypasses the setter, so SetDefaults does not run for this first
        /// value and the other fields start at zero or null.
        /// </summary>
        private FileType _outputFileType = FileType.LastUsedOptions;
        /// <summary>
        /// Binary serialization does not keep this field, and the property rebuilds the menu
        /// whenever the field is null.
        /// </summary>
        [NonSerialized]
        private CaptureMenuRootVm _fileSaveSettingsMenuRepresentation;
        private int _bitsPerPixel;
        private FileSubType _subFileType;
        private int _quality;
        private bool _transparencyEnabled;
        private InteropColor _transparentColor;
        private bool _isMultipage;
        private int _pdfPageHeight;
        private int _pdfPageWidth;
        private int _pdfImageLayout;
        private int _pdfPageSize;
        private bool _pdfLandscape;
        private int _pdfMarginTop;
        private int _pdfMarginBottom;
        private int _pdfMarginLeft;
        private int _pdfMarginRight;
        private string _pdfAuthor;
        private string _pdfTitle;
        private string _pdfKeywords;

        public ShareSettingsFileSave Clone()
        {
            ShareSettingsFileSave o = (ShareSettingsFileSave)base.MemberwiseClone();
            // The cached menu's commands act on this instance, so the clone must build its own
            // instead of changing the original's type.
            o._fileSaveSettingsMenuRepresentation = null;
            return o;
        }

        public void Copy(ShareSettingsFileSave source)
        {
            // Fields are written directly rather than through the properties. That keeps
            // OutputFileType's setter from running SetDefaults over the copied values, and no
            // per-property notifications fire.
            _outputFileType = source.OutputFileType;
            _bitsPerPixel = source.BitsPerPixel;
            _subFileType = source.SubFileType;
            _quality = source.Quality;
            _transparencyEnabled = source.TransparencyEnabled;
            _transparentColor = source.TransparentColor;
            _isMultipage = source.IsMultipage;
            _pdfPageHeight = source.PdfPageHeight;
            _pdfPageWidth = source.PdfPageWidth;
            _pdfImageLayout = source.PdfImageLayout;
            _pdfPageSize = source.PdfPageSize;
            _pdfLandscape = source.PdfLandscape;
            _pdfMarginTop = source.PdfMarginTop;
            _pdfMarginBottom = source.PdfMarginBottom;
            _pdfMarginLeft = source.PdfMarginLeft;
            _pdfMarginRight = source.PdfMarginRight;
            _pdfAuthor = source.PdfAuthor;
            _pdfTitle = source.PdfTitle;
            _pdfKeywords = source.PdfKeywords;

            // Dropping the cached menu makes the next read rebuild it with a header for the copied
            // file type.
            _fileSaveSettingsMenuRepresentation = null;

            // One notification replaces the per-field ones skipped above; by the
            // INotifyPropertyChanged convention, a null name means all properties changed.
            OnPropertyChanged(null);
        }

        private void SetDefaults()
        {
            // Every type starts at 24 bits, and the switch only overrides what differs. JPEG ends
            // with 24 bits, the baseline subtype and quality 25. GIF gets 8 bits and the standard
            // interlaced subtype. PNG_32 gets 32 bits but keeps whatever SubFileType was set
            // before. Types with no case, such as JPEG2000 or RAW, keep 24 bits and their previous
            // subtype and quality.
            BitsPerPixel = 24;

            switch (OutputFileType)
            {
                case FileType.PNG:
                    SubFileType = FileSubType.InterlacedNone;
                    break;
                case FileType.BMP:
                    BitsPerPixel = 32;
                    SubFileType = FileSubType.UncompressedBottomUp;
                    break;
                case FileType.GIF:
                    BitsPerPixel = 8;
                    SubFileType = FileSubType.InterlacedStandard;
                    break;
                case FileType.TIFF:
                    SubFileType = FileSubType.UncompressedIntel;
                    break;
                case FileType.JPEG:
                    SubFileType = FileSubType.JfifBaselineDct;
                    Quality = 25;
                    break;
                case FileType.AdobePDF:
                    BitsPerPixel = 1;
                    SubFileType = FileSubType.UncompressedNone;
                    break;
                case FileType.TIFF_JPEG:
                case FileType.GIF89a:
                    BitsPerPixel = 8;
                    break;
                case FileType.PNG_32:
                case FileType.PNG_Best:
                case FileType.PNG_Single:
                case FileType.PNG_32_Best:
                case FileType.PNG_32_Single:
                    BitsPerPixel = 32;
                    break;
            }

            // These steps run for every type. Any format change re-enables transparency, resets
            // the transparent color to magenta (255, 0, 255), turns multipage off, and restores
            // the PDF author and margins. PDF page size, layout, orientation, title and keywords
            // are left as they were.
            TransparencyEnabled = true;
            TransparentColor = new InteropColor { Red = 255, Green = 0, Blue = 255 };

            IsMultipage = false;

            PdfAuthor = Resources.PdfAuthorDefault;
            // The chained assignments set top and bottom to 500 and left and right to 300, each
            // through its own setter.
            PdfMarginTop = PdfMarginBottom = 500;
            PdfMarginLeft = PdfMarginRight = 300;
        }

        /// <summary>
        /// The expression body builds a new list on every read. Its order is the order of the file
        /// type menu, with the two special entries first.
        /// </summary>
        private static List<FileType> OrderedFileTypes => new List<FileType>
        {
            FileType.LastUsedOptions,
            FileType.Recommended,

            FileType.PNG_Single,
            FileType.PNG,
            FileType.PNG_32_Best,
            FileType.GIF,
            FileType.PNG_Best,
            FileType.JPEG,
            FileType.MultiPagePDF,
            FileType.JPEG2000,
            FileType.PNG_32,
            FileType.BMP,
            FileType.PNG_32_Single,
            FileType.TIFF,

            FileType.MultiPagePDF_PNG,
            FileType.TIFF_JPEG,
            FileType.MultiPagePDF_JPEG,
            FileType.RAW,
            FileType.TARGA,
            FileType.AdobePDF,
            FileType.TargaUncompressed,
            FileType.GIF89a,
        };

        public CaptureMenuRootVm FileSaveSettingsMenuRepresentation
        {
            get
            {
                // The menu is built once and then reused. Only Copy, or a clone that starts
                // without a menu, leads to a rebuild.
                if (_fileSaveSettingsMenuRepresentation != null)
                    return _fileSaveSettingsMenuRepresentation;

                _fileSaveSettingsMenuRepresentation = new CaptureMenuRootVm();

                ObservableCollection<MenuItemVm> menuItems = new ObservableCollection<MenuItemVm>();
                foreach (var type in OrderedFileTypes)
                {
                    // Copying the loop variable gives each command its own file type to capture.
                    var fileType = type;
                    MenuItemVm mi = new MenuItemVm
                    {
                        Text = GetFileTypeDisplayName(type),
                        Command = new RelayCommand(delegate {
                            // Setting the type runs SetDefaults when the type differs, then the
                            // header is relabelled. Other ways of setting OutputFileType leave the
                            // header unchanged.
                            OutputFileType = fileType;
                            _fileSaveSettingsMenuRepresentation.Header = GetFileTypeDisplayName(fileType);
                        })
                    };
                    menuItems.Add(mi);
                }

                _fileSaveSettingsMenuRepresentation.Header = GetFileTypeDisplayName(OutputFileType);
                _fileSaveSettingsMenuRepresentation.Items = menuItems;
                // The main button runs the shared format-options command from the CaptureViewModel
                // singleton, not a command of this instance.
                _fileSaveSettingsMenuRepresentation.ButtonCommand = CaptureViewModel.Instance().ShowFileFormatOptionsCommand;

                return _fileSaveSettingsMenuRepresentation;
            }
        }

        private string GetFileTypeDisplayName(FileType fileType)
        {
            // LastUsedOptions is shown by filling the controller's last used file type into a
            // resource format string. Every other type takes its name straight from the
            // controller.
            if (fileType == FileType.LastUsedOptions)
                return string.Format(Resources.FileFormatLastUsedOptionsText, CaptureViewModel.Instance().CaptureController.GetLastUsedFileType());

            return CaptureViewModel.Instance().CaptureController.GetFileTypeDisplayName(fileType);
        }

        /// <summary>
        /// the output file type
        /// </summary>
        public FileType OutputFileType
        {
            get { return _outputFileType; }
            set
            {
                // SetDefaults runs only when SetProperty reports a change, so picking the current
                // type again keeps any edited settings.
                if (SetProperty(ref _outputFileType, value))
                    SetDefaults();
            }
        }

        /// <summary>
        /// the bits per pixel
        /// </summary>
        public int BitsPerPixel
        {
            get { return _bitsPerPixel; }
            // Stored as given, with no check against the file type. A value set after SetDefaults
            // stays until the type next changes.
            set { SetProperty(ref _bitsPerPixel, value); }
        }

        /// <summary>
        /// the sub file type
        /// </summary>
        public FileSubType SubFileType
        {
            get { return _subFileType; }
            set { SetProperty(ref _subFileType, value); }
        }

        /// <summary>
        /// the quality
        /// </summary>
        public int Quality
        {
            get { return _quality; }
            set { SetProperty(ref _quality, value); }
        }

        /// <summary>
        /// use transparency
        /// </summary>
        public bool TransparencyEnabled
        {
            get { return _transparencyEnabled; }
            set { SetProperty(ref _transparencyEnabled, value); }
        }

        /// <summary>
        /// the color used for transparency (using tolerance)
        /// </summary>
        public InteropColor TransparentColor
        {
            get { return _transparentColor; }
            set { SetProperty(ref _transparentColor, value); }
        }

        /// <summary>
        /// output multipage file
        /// </summary>
        public bool IsMultipage
        {
            get { return _isMultipage; }
            set { SetProperty(ref _isMultipage, value); }
        }

        /// <summary>
        /// the height of the pdf output  
        /// </summary>
        public int PdfPageHeight
        {
            get { return _pdfPageHeight; }
            set { SetProperty(ref _pdfPageHeight, value); }
        }

        /// <summary>
        /// the width of the pdf output
        /// </summary>
        public int PdfPageWidth
        {
            get { return _pdfPageWidth; }
            set { SetProperty(ref _pdfPageWidth, value); }
        }

        /// <summary>
        /// the layout of the pdf images
        /// </summary>
        public int PdfImageLayout
        {
            get { return _pdfImageLayout; }
            set { SetProperty(ref _pdfImageLayout, value); }
        }

        /// <summary>
        /// the size of the pdf page
        /// </summary>
        public int PdfPageSize
        {
            get { return _pdfPageSize; }
            set { SetProperty(ref _pdfPageSize, value); }
        }

        /// <summary>
        /// use landscape for the pdf output
        /// </summary>
        public bool PdfLandscape
        {
            get { return _pdfLandscape; }
            set { SetProperty(ref _pdfLandscape, value); }
        }

        /// <summary>
        /// pdf top margin
        /// </summary>
        public int PdfMarginTop
        {
            get { return _pdfMarginTop; }
            set { SetProperty(ref _pdfMarginTop, value); }
        }

        /// <summary>
        /// pdf bottom margin
        /// </summary>
        public int PdfMarginBottom
        {
            get { return _pdfMarginBottom; }
            set { SetProperty(ref _pdfMarginBottom, value); }
        }

        /// <summary>
        /// pdf left margin
        /// </summary>
        public int PdfMarginLeft
        {
            get { return _pdfMarginLeft; }
            set { SetProperty(ref _pdfMarginLeft, value); }
        }

        /// <summary>
        /// pdf right margin
        /// </summary>
        public int PdfMarginRight
        {
            get { return _pdfMarginRight; }
            set { SetProperty(ref _pdfMarginRight, value); }
        }

        /// <summary>
        /// pdf author
        /// </summary>
        public string PdfAuthor
        {
            get { return _pdfAuthor; }
            set { SetProperty(ref _pdfAuthor, value); }
        }

        /// <summary>
        /// pdf title
        /// </summary>
        public string PdfTitle
        {
            get { return _pdfTitle; }
            set { SetProperty(ref _pdfTitle, value); }
        }

        /// <summary>
        /// pdf keywords
        /// </summary>
        public string PdfKeywords
        {
            get { return _pdfKeywords; }
            set { SetProperty(ref _pdfKeywords, value); }
        }
    }
}
