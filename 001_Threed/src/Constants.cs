namespace Threed
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Each GUID-tagged enum keeps the identity of its type library entry, so the GUID must not
    /// change while the control is registered with it.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("D8898460-742F-11CF-8AEA-00AA00C00905")]
    public enum Constants_OLEDrag : int {
	    ssOLEDragManual = 0,    // &H0
	    ssOLEDragAutomatic = 1, // &H1
    }

    [System.Runtime.InteropServices.GuidAttribute("D8898461-742F-11CF-8AEA-00AA00C00905")]
    public enum Constants_OLEDrop : int {
	    ssOLEDropNone = 0,   // &H0
	    ssOLEDropManual = 1, // &H1
    }

    [System.Runtime.InteropServices.GuidAttribute("D8898462-742F-11CF-8AEA-00AA00C00905")]
    public enum Constants_ClipBoard : int {
	    ssCFText = 1,          // &H1
	    ssCFBitmap = 2,        // &H2
	    ssCFMetafile = 3,      // &H3
	    ssCFDIB = 8,           // &H8
	    ssCFPalette = 9,       // &H9
	    ssCFEMetafile = 14,    // &HE
	    ssCFFiles = 15,        // &HF
	    /// <summary>
	    /// -16639 is the negative int with the same 32-bit pattern as the hex value beside it, so
	    /// the format id stays in the registered clipboard range while fitting an int-backed enum.
	    /// </summary>
	    ssCFRTF = -16639,      // &HFFFFBF01
    }

    [System.Runtime.InteropServices.GuidAttribute("D8898463-742F-11CF-8AEA-00AA00C00905")]
    public enum Constants_OLEDropEffect : int {
	    ssOLEDropEffectNone = 0,         // &H0
	    ssOLEDropEffectCopy = 1,         // &H1
	    ssOLEDropEffectMove = 2,         // &H2
	    /// <summary>
	    /// The scroll flag sets only the sign bit; it is int.MinValue here so it can be combined
	    /// with copy or move by bitwise OR without overflowing the int enum.
	    /// </summary>
	    ssOLEDropEffectScroll = -2147483648,  // &H80000000
    }

    [System.Runtime.InteropServices.GuidAttribute("D8898464-742F-11CF-8AEA-00AA00C00905")]
    public enum Constants_DragOver : int {
	    ssEnter = 0, // &H0
	    ssLeave = 1, // &H1
	    ssOver = 2,  // &H2
    }

    [System.Runtime.InteropServices.GuidAttribute("C5DC2ED0-56BE-11D0-9B9E-0000C0F04C96")]
    public enum Constants_Alignment : int {
	    ssLeftTop = 0,             // &H0
	    ssLeftMiddle = 1,          // &H1
	    ssLeftBottom = 2,          // &H2
	    ssRightTop = 3,            // &H3
	    ssRightMiddle = 4,         // &H4
	    ssRightBottom = 5,         // &H5
	    ssCenterTop = 6,           // &H6
	    ssCenterMiddle = 7,        // &H7
	    ssCenterBottom = 8,        // &H8
	    ssLeftOfCaption = 9,       // &H9
	    ssRightOfCaption = 10,     // &HA
	    ssTopOfCaption = 11,       // &HB
	    ssBottomOfCaption = 12,    // &HC
    }

    [System.Runtime.InteropServices.GuidAttribute("C5DC2ED1-56BE-11D0-9B9E-0000C0F04C96")]
    public enum Constants_PictureAlignment : int {
	    ssPALeftOfCaption = 0,   // &H0
	    ssPARightOfCaption = 1,  // &H1
	    ssPAJustify = 2,         // &H2
    }

    /// <summary>
    /// Enums without a GUID are plain value lists; only their numeric values must match what the
    /// control expects.
    /// </summary>
    public enum Constants_MarqueeDirection : int {
	    ssMDRightToLeft = 0, // &H0
	    ssMDLeftToRight = 1, // &H1
	    ssMDTopToBottom = 2, // &H2
	    ssMDBottomToTop = 3, // &H3
    }

    public enum Constants_PictureDnChange : int {
	    ssNoChange = 0, // &H0
	    ssDither = 1,   // &H1
	    ssInvert = 2,   // &H2
    }

    public enum Constants_FloodType : int {
	    ssNoneFlood = 0,          // &H0
	    ssLeftToRight = 1,        // &H1
	    ssRightToLeft = 2,        // &H2
	    ssTopToBottom = 3,        // &H3
	    ssBottomToTop = 4,        // &H4
	    ssWideningCircle = 5,     // &H5
    }

    public enum Constants_FloodFillStyle : int {
	    ssSolid = 0,         // &H0
	    ssSegmented = 1,     // &H1
    }

    public enum Constants_BackStyle : int {
	    ssOpaque = 0,        // &H0
	    ssTransparent = 1,   // &H1
    }

    public enum Constants_Font3D : int {
	    ssNoneFont3D = 0,    // &H0
	    ssRaisedLight = 1,   // &H1
	    ssRaisedHeavy = 2,   // &H2
	    ssInsetLight = 3,    // &H3
	    ssInsetHeavy = 4,    // &H4
	    ssDropShadow = 5,    // &H5
    }

    public enum Constants_ShadowColor : int {
	    ssDarkGrey = 0,  // &H0
	    ssBlack = 1,     // &H1
    }

    public enum Constants_ShadowStyle : int {
	    ssInsetShadow = 0,   // &H0
	    ssRaisedShadow = 1,  // &H1
    }

    public enum Constants_AutoSizePanel : int {
	    ssNoneAutoSize = 0,      // &H0
	    ssWidthToCaption = 1,    // &H1
	    ssHeightToCaption = 2,   // &H2
	    ssChildToPanel = 3,      // &H3
    }

    public enum Constants_Bevel : int {
	    ssNoneBevel = 0,     // &H0
	    ssInsetBevel = 1,    // &H1
	    ssRaisedBevel = 2,   // &H2
    }

    public enum Constants_ShapeSize : int {
	    ssControlToShape = 0,    // &H0
	    ssShapeToControl = 1,    // &H1
    }

    public enum Constants_ButtonStyle : int {
	    ssFollowOS = 0,          // &H0
	    ssWin95 = 1,             // &H1
	    ssWin3X = 2,             // &H2
	    ssActiveBorders = 3,     // &H3
	    ssBorderless = 4,        // &H4
    }

    public enum Constants_AutoSizeButton : int {
	    ssNoneAutoSizeButton = 0,    // &H0
	    ssPictureToButton = 1,       // &H1
	    ssButtonToPicture = 2,       // &H2
    }

    public enum Constants_PictureMaskColorSource : int {
	    ssUseMaskColor = 0,  // &H0
	    ssUseImage = 1,      // &H1
    }

    public enum Constants_PictureBackgroundStyle : int {
	    ssCentered = 0,           // &H0
	    ssStretched = 1,          // &H1
	    ssTiled = 2,              // &H2
	    ssStretchedHiRes = 3,     // &H3
    }

    public enum Constants_CaptionStyle : int {
	    ssStandard = 0,      // &H0
	    ssWrapped = 1,       // &H1
    }

    /// <summary>
    /// Grayed is a third state, so code that reads a value as a boolean misreads 2.
    /// </summary>
    public enum Constants_CheckBoxValue : int {
	    ssCBUnchecked = 0,   // &H0
	    ssCBChecked = 1,     // &H1
	    ssCBGrayed = 2,      // &H2
    }

    public enum Constants_MarqueeStyle : int {
	    ssNoneMarquee = 0,        // &H0
	    ssScrollingMarquee = 1,   // &H1
	    ssSlidingMarquee = 2,     // &H2
	    ssBlinkingMarquee = 3,    // &H3
	    ssBouncingMarquee = 4,    // &H4
    }

    public enum Constants_AlignTo : int {
	    ssTextRight = 0,     // &H0
	    ssTextLeft = 1,      // &H1
    }

    public enum Constants_AlignFrameText : int {
	    ssTopLeft = 0,           // &H0
	    ssTopRight = 1,          // &H1
	    ssTopCenter = 2,         // &H2
	    ssBottomLeft = 3,        // &H3
	    ssBottomRight = 4,       // &H4
	    ssBottomCenter = 5,      // &H5
    }

    public enum Constants_MousePointer : int {
	    ssDefault = 0,    // &H0
	    ssArrow = 1,      // &H1
	    ssCross = 2,      // &H2
	    ssIBeam = 3,      // &H3
	    ssIcon = 4,       // &H4
	    ssSize = 5,       // &H5
	    ssSizeNESW = 6,   // &H6
	    ssSizeNS = 7,     // &H7
	    ssSizeNWSE = 8,   // &H8
	    ssSizeEW = 9,     // &H9
	    ssUpArrow = 10,   // &HA
	    ssHourglass = 11, // &HB
	    ssNoDrop = 12,    // &HC
	    ssArrowHourglass = 13, // &HD
	    ssArrowQuestion = 14, // &HE
	    ssSizeAll = 15,   // &HF
	    ssHand = 16,      // &H10
	    /// <summary>
	    /// Custom sits at 99, apart from the built-in range, so a contiguous 0 to 16 check would
	    /// reject it.
	    /// </summary>
	    ssCustom = 99,    // &H63
    }

    public enum Constants_SoundFlags : int {
	    ssPlaySoundFile = 0,      // &H0
	    /// <summary>
	    /// These values are 0 and 32, not consecutive, so treat them as flags rather than an index.
	    /// </summary>
	    ssPlaySystemSound = 32,   // &H20
    }
}
