namespace CaptureDotNet.DataViewModel
{
    /// <summary>
    /// <c>FileSubType stores a list of all Legacy and Core variants of export options within supported FileTypes objects</c>.
    /// </summary>
    /*************************************************/
    /*
    * Note: DO NOT CHANGE SEQUENCE OF 
    * File Type OR SUB TYPE ADDITION
    * IF CHANGED YOU WILL HAVE MULTIPLE COMPATIBILITY ISSUES BETWEEN 
    * CORE AND LEGACY CODE
    */
    /**************************************************/


    /* ----DO NOT ADD ANY NEW SUB TYPE BETWEEN EXISTING ONES----- */
    /* ----THIS WILL LEAD TO COMPATIBILLITY ISSUE -----*/
    public enum FileSubType
    {
        // bitmaps
        SUB_BMP = 0,	// uncompressed
        /// <summary>
        /// Only SUB_BMP has an explicit value, so every later member counts up from it: SUB_RLE is
        /// 1 and SUB_LEAD1JFIF is 6. Inserting or reordering a member shifts every code after it.
        /// </summary>
        SUB_RLE,		// run length encoded (256 colors only)
        SUB_GIF_NI,		//     not interlaced
        SUB_GIF_I,		//     interlaced
        SUB_JFIF,
        SUB_LEAD2JFIF,		// teigha
        SUB_LEAD1JFIF,		// lead

        //Progressive
        SUB_JFIF_PRO,
        SUB_LEAD2JFIF_PRO,
        SUB_LEAD1JFIF_PRO,

        // black and white bitmaps
        SUB_JFIF_GRAY,		// headerless black and white image
        SUB_JFIF_GRAY_PRO,

        // Group4 bitmaps
        SUB_CCITT,
        /// <summary>
        /// Each CCITT variant is its predecessor plus one: SUB_CCITT_G31D is 13 and SUB_CCITT_G4 is
        /// 15.
        /// </summary>
        SUB_CCITT_G31D,
        SUB_CCITT_G32D,
        SUB_CCITT_G4,

        /// <summary>
        /// The TIFF block starts at 16, so SUB_JTIF_GRAY is 19 and SUB_LZW_YCC is 25.
        /// </summary>
        SUB_TIF,        // signed / unsigned (zero pixel = black pixel)
        SUB_TIF_PACK,   // unsigned, zero pixel = white pixel
        SUB_TIF_LZW,    // unsigned, zero pixel = white pixel
        SUB_JTIF_GRAY,  // unsigned gray scale, zero pixel = white pixel

        SUB_TIF_CMYK,   // unsigned, cmyk (teigha)
        SUB_TIF_YCC,    // unsigned, ycc (teigha)

        SUB_PACK_CMYK,		// unsigned, zero pixel = white pixel
        SUB_PACK_YCC,		// unsigned, zero pixel = white pixel

        SUB_LZW_CMYK,		// unsigned, zero pixel = white pixel
        SUB_LZW_YCC,		// unsigned, zero pixel = white pixel

        //Progressive
        SUB_JTIF,			// progressive unsigned, zero pixel = white pixel
        /// <summary>
        /// SUB_JTIF is 26, so this is 27 and SUB_LEAD21TIF is 28.
        /// </summary>
        SUB_LEAD2JTIF,		// progressive unsigned, zero pixel = white pixel
        SUB_LEAD21TIF,		// progressive unsigned, zero pixel = white pixel

        SUB_OS2_1X,
        SUB_OS2_2X,
        /// <summary>
        /// SUB_WFXG4 is 32. New sub types go after it so that saved codes keep their
        /// meaning.
        /// </summary>
        SUB_WFXG31D,
        SUB_WFXG4,
        InterlacedNone,
        UncompressedBottomUp,
        InterlacedStandard,
        UncompressedIntel,
        JfifBaselineDct,
        UncompressedNone,
    }
}
