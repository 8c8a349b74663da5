namespace CaptureDotNet.DataViewModel
{
    /// <summary>
    /// <c>Temporary enum that stores the file name extensions </c>.
    /// </summary>
    /*************************************************/
    /*
    * Note: DO NOT CHANGE SEQUENCE OF 
    * File Type OR SUB TYPE ADDITION
    * IF CHANGED YOU WILL HAVE MULTIPLE COMPATIBILITY ISSUES BETWEEN 
    * CORE AND LEGACY CODE
    */
    /**************************************************/

    /* ----DO NOT ADD ANY NEW FILE TYPE BETWEEN EXISTING ONES----- */
    /* ----THIS WILL LEAD TO COMPATIBILLITY ISSUE -----*/
    public enum FileType
    {
        BMP = 0,
        /// <summary>
        /// The values count up from BMP = 0, so TIFF is 1, PSD is 13 and WEBP is 20.
        /// </summary>
        TIFF,
        JPEG,
        GIF,
        PNG,
        TGA,
        RAS,
        WMF,
        EPS,
        OS2,
        WFX,
        EMF,
        WPG,
        PSD,
        ICO,
        CUR,
        PDF,
        SNAG,
        MHT,
        SNAGX,
        WEBP,
        /// <summary>
        /// LastUsedOptions is at 21. A new file type goes after it, since inserting one
        /// before it would renumber it.
        /// </summary>
        LastUsedOptions,
        Recommended,
        PNG_Single,
        PNG_32,
        PNG_32_Best,
        PNG_32_Single,
        PNG_Best,
        MultiPagePDF,
        MultiPagePDF_PNG,
        MultiPagePDF_JPEG,
        JPEG2000,
        RAW,
        TARGA,
        TargaUncompressed,
        AdobePDF,
        TIFF_JPEG,
        GIF89a,
    }
}
