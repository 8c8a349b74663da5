/*
 * Holds printer output settings as a serializable view model: which printer to use (the default
 * flag, name, port and driver), how the image is scaled and placed, margins, orientation, size and
 * offset values, and whether file names are printed. Each setter stores its value through the
 * inherited SetProperty helper instead of assigning the field directly. Clone gives callers a
 * separate copy that they can edit.
 */
using System;
using System.Xml.Serialization;
using CaptureDotNet.CaptureWindow;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace CaptureDotNet.DataViewModel
{
    [Serializable]
    [GenerateInteropDataObject(StringType.String)]
    public class ShareSettingsPrinter : ViewModelBase
    {
        private bool _useDefault;
        private string _name;
        private string _port;
        private string _driver;
        /// <summary>
        /// Only the scale starts with a non-default value, auto size. The flags, margins, sizes and
        /// offsets start at false or zero, the print position at its enum default, and the strings
        /// at null until assigned.
        /// </summary>
        private SnagitScale _imageScale = SnagitScale.SCALE_AUTOSIZE;
        private bool _keepAspectRatio;
        private int _leftMargin;
        private int _rightMargin;
        private int _topMargin;
        private int _bottomMargin;
        private int _imgPrinterScale;
        private int _xFixedPrintSize;
        private int _yFixedPrintSize;
        private SnagitPrintPos _imgPrintPosition;
        private int _orientation;
        private int _height;
        private int _width;
        private int _xOffset;
        private int _yOffset;
        private bool _printFileNames;

        public ShareSettingsPrinter Clone()
        {
            // MemberwiseClone makes a shallow copy. This class's fields are copied by value, and
            // the strings share their immutable instances, so setting a property on the copy does
            // not change the original.
            return (ShareSettingsPrinter)MemberwiseClone();
        }

        public bool UseDefault { get => _useDefault; set => SetProperty(ref _useDefault, value); }

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public string Port { get => _port; set => SetProperty(ref _port, value); }
        public string Driver { get => _driver; set => SetProperty(ref _driver, value); }
        public SnagitScale ImageScale
        {
            get => _imageScale;
            set => SetProperty(ref _imageScale, value);
        }
        /// <summary>
        /// Stored on its own; no setter in this class recalculates Width or Height when the flag
        /// changes.
        /// </summary>
        public bool KeepAspectRatio
        {
            get => _keepAspectRatio;
            set => SetProperty(ref _keepAspectRatio, value);
        }
        /// <summary>
        /// The margins are plain integers with no range check, so negative or very large values are
        /// stored as given.
        /// </summary>
        public int LeftMargin
        {
            get => _leftMargin;
            set => SetProperty(ref _leftMargin, value);
        }
        public int RightMargin
        {
            get => _rightMargin;
            set => SetProperty(ref _rightMargin, value);
        }
        public int TopMargin
        {
            get => _topMargin;
            set => SetProperty(ref _topMargin, value);
        }
        public int BottomMargin
        {
            get => _bottomMargin;
            set => SetProperty(ref _bottomMargin, value);
        }
        /// <summary>
        /// The printer scale and the fixed X and Y sizes are kept as separate integers next to
        /// ImageScale; no setter here changes another property.
        /// </summary>
        public int ImgPrinterScale
        {
            get => _imgPrinterScale;
            set => SetProperty(ref _imgPrinterScale, value);
        }
        public int XFixedPrintSize
        {
            get => _xFixedPrintSize;
            set => SetProperty(ref _xFixedPrintSize, value);
        }
        public int YFixedPrintSize
        {
            get => _yFixedPrintSize;
            set => SetProperty(ref _yFixedPrintSize, value);
        }
        public SnagitPrintPos ImgPrintPosition
        {
            get => _imgPrintPosition;
            set => SetProperty(ref _imgPrintPosition, value);
        }
        /// <summary>
        /// Orientation is an int rather than an enum, so any integer is accepted.
        /// </summary>
        public int Orientation
        {
            get => _orientation;
            set => SetProperty(ref _orientation, value);
        }
        public int Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }
        public int Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }
        public int XOffset
        {
            get => _xOffset;
            set => SetProperty(ref _xOffset, value);
        }
        public int YOffset
        {
            get => _yOffset;
            set => SetProperty(ref _yOffset, value);
        }
        public bool PrintFileNames
        {
            get => _printFileNames;
            set => SetProperty(ref _printFileNames, value);
        }
    }
}
