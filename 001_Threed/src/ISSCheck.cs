/*
 * Declares the managed view of a COM dual interface for a check-box style control, so .NET code
 * can drive the native object through a runtime-callable wrapper. It exposes a check value, a
 * triple-state switch, check-box graphics, fonts, colors, pictures and marquee settings. No member
 * has a managed body: each accessor and method is marked InternalCall with runtime code type, so
 * the CLR forwards every call to the COM object and marshals arguments as the attributes say.
 * Late-bound callers reach the same members through IDispatch by their DispId values, several of
 * which are the standard OLE stock identifiers.
 */
using System;
using System.Reflection;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Threed
{
    /// <summary>
    /// ComImport means no managed class implements this interface; instances come from COM and are
    /// cast to it.
    /// </summary>
    [ComImport()]
    [DefaultMember("_Value")]
    [Guid("3EAA71A9-5B21-4492-9167-5712DE19A003")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(0x1050)]
    public interface ISSCheck : ISSOptionBase
    {
        /// <summary>
        /// VariantBool marshals the bool as a 16-bit VARIANT_BOOL, with true sent as -1 and false
        /// as 0; every bool below marked this way follows the same rule.
        /// </summary>
        [DispId(38)] bool ActiveColors { [DispId(38)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(38)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Short properties cross as 16-bit signed integers, so only values from -32768 to 32767
        /// can be passed, and an int must be cast before assignment.
        /// </summary>
        [DispId(31)] short PictureAnimationDelay { [DispId(31)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(31)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(54)] bool PictureAnimationEnabled { [DispId(54)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(54)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// DispId -501 is the stock BackColor identifier. OLE_COLOR travels as a 32-bit uint; by
        /// the OLE convention, a value whose high byte is 0x80 names a system color index rather
        /// than an RGB value.
        /// </summary>
        [DispId(-501)] [ComAliasName("stdole.OLE_COLOR")] uint BackColor { [DispId(-501)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]   [return: ComAliasName("stdole.OLE_COLOR")] get; [DispId(-501)] [param: In][param: ComAliasName("stdole.OLE_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Enum-typed properties such as this one marshal as their underlying integer, so any
        /// integer cast to the enum reaches the native side unchecked.
        /// </summary>
        [DispId(-502)] Constants_BackStyle BackStyle { [DispId(-502)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(-502)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(12)] Constants_CaptionStyle CaptionStyle { [DispId(12)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(12)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(-514)] bool Enabled { [DispId(-514)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(-514)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The DispId sits only on the accessors here. When a property has both a put and a
        /// put-by-reference form, the C# setter is the by-reference put and let_Font below is the
        /// by-value put, both aimed at stock DispId -512.
        /// </summary>
        stdole.StdFont Font { [DispId(-512)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(-512)] [param: In][param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [SpecialName] [DispId(-512)] void let_Font([In][MarshalAs(UnmanagedType.Interface)] stdole.StdFont pFont);
        [DispId(9)] Constants_Font3D Font3D { [DispId(9)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(9)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The four font-style flags and FontName and FontSize use DispIds 1 to 6, apart from the
        /// Font object at -512. TypeLibFunc only records type-library metadata and does not change
        /// how the call is marshaled.
        /// </summary>
        [DispId(3)] bool FontBold { [DispId(3)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(3)] [TypeLibFunc(0x0040)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(4)] bool FontItalic { [DispId(4)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(4)] [TypeLibFunc(0x0040)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The string is passed as a BSTR; the marshaler allocates the native copy for the call and
        /// converts the returned BSTR back into a managed string.
        /// </summary>
        [DispId(1)] string FontName { [DispId(1)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1)] [TypeLibFunc(0x0040)] [param: In][param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// FontSize is a 32-bit float, so fractional point sizes pass through as single precision.
        /// </summary>
        [DispId(2)] float FontSize { [DispId(2)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(2)] [TypeLibFunc(0x0040)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(5)] bool FontStrikethru { [DispId(5)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(5)] [TypeLibFunc(0x0040)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(6)] bool FontUnderline { [DispId(6)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(6)] [TypeLibFunc(0x0040)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(-513)] [ComAliasName("stdole.OLE_COLOR")] uint ForeColor { [DispId(-513)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]   [return: ComAliasName("stdole.OLE_COLOR")] get; [DispId(-513)] [param: In][param: ComAliasName("stdole.OLE_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// hWnd has only a getter; OLE_HANDLE arrives as a 32-bit int under stock DispId -515.
        /// </summary>
        [DispId(-515)] [ComAliasName("stdole.OLE_HANDLE")] int hWnd { [DispId(-515)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: ComAliasName("stdole.OLE_HANDLE")] get; }
        [DispId(32)] short MarqueeDelay { [DispId(32)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(32)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(33)] Constants_MarqueeDirection MarqueeDirection { [DispId(33)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(33)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(46)] short MarqueeScrollAmount { [DispId(46)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(46)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(60)] Constants_MarqueeStyle MarqueeStyle { [DispId(60)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(60)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// MouseIcon follows the same pattern as Font: the C# setter is the by-reference put and
        /// let_MouseIcon is the by-value put, both on stock DispId -522.
        /// </summary>
        stdole.StdPicture MouseIcon { [DispId(-522)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(-522)] [param: In][param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [SpecialName] [DispId(-522)] void let_MouseIcon([In][MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal);
        [DispId(-521)] Constants_MousePointer MousePointer { [DispId(-521)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(-521)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(1551)] Constants_OLEDrop OLEDropMode { [DispId(1551)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1551)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Picture repeats the by-reference setter plus let_Picture pairing, on stock DispId -523.
        /// </summary>
        stdole.StdPicture Picture { [DispId(-523)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(-523)] [param: In][param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [SpecialName] [DispId(-523)] void let_Picture([In][MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal);
        [DispId(68)] short PictureAnimationCount { [DispId(68)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(68)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(69)] short PictureFrame { [DispId(69)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(69)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(35)] short PictureFrames { [DispId(35)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(35)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(36)] [ComAliasName("stdole.OLE_COLOR")] uint PictureMaskColor { [DispId(36)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: ComAliasName("stdole.OLE_COLOR")] get; [DispId(36)] [param: In][param: ComAliasName("stdole.OLE_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(70)] Constants_PictureMaskColorSource PictureMaskColorSource { [DispId(70)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(70)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(37)] bool PictureUseMask { [DispId(37)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(37)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Both put forms for DispId 39 marshal their argument as a VARIANT, so any value a VARIANT
        /// can hold is accepted. let_TagVariant passes it by value, while set_TagVariant takes a
        /// ref object and is the by-reference put.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [SpecialName] [DispId(39)] void let_TagVariant([In][MarshalAs(UnmanagedType.Struct)] object pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [SpecialName] [DispId(39)] void set_TagVariant([In][MarshalAs(UnmanagedType.Struct)] ref object pVal);
        /// <summary>
        /// Stock DispId -550. PreserveSig stops the runtime from turning the native HRESULT into an
        /// exception, and the void return discards it, so a failing Refresh, PlaySoundFile or
        /// AboutBox does not surface to the caller.
        /// </summary>
        [DispId(-550)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] void Refresh();
        /// <summary>
        /// Sound is passed as a BSTR, and SoundFlags as a VARIANT marked Optional; when a caller
        /// leaves it out, COM interop supplies the missing-argument value instead of a real flag.
        /// </summary>
        [DispId(30)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] void PlaySoundFile([In][MarshalAs(UnmanagedType.BStr)] string Sound, [In][Optional][MarshalAs(UnmanagedType.Struct)] object SoundFlags);
        /// <summary>
        /// Stock DispId -552.
        /// </summary>
        [TypeLibFunc(0x0040)] [DispId(-552)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] void AboutBox();
        /// <summary>
        /// OLEDrag has no PreserveSig, unlike the three methods above, so a failing HRESULT is
        /// raised as an exception to the caller.
        /// </summary>
        [DispId(1552)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] void OLEDrag();
        /// <summary>
        /// Caption uses stock DispId -518 and crosses as a BSTR in both directions.
        /// </summary>
        [DispId(-518)] string Caption { [DispId(-518)] [TypeLibFunc(0x000c)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(-518)] [TypeLibFunc(0x000c)] [param: In][param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(7)] Constants_AlignTo Alignment { [DispId(7)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(7)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(40)] Constants_PictureAlignment PictureAlignment { [DispId(40)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(40)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// BoundValue marshals as a 32-bit I4 under DispId 65. Its TypeLibFunc flags differ from
        /// the other members, but those flags remain type-library metadata only.
        /// </summary>
        [DispId(65)] int BoundValue { [DispId(65)] [TypeLibFunc(0x0074)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.I4)] get; [DispId(65)] [TypeLibFunc(0x0074)] [param: In][param: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// _Value is the DISPID_VALUE member named by DefaultMember above; it is a plain int at
        /// DispId 0, separate from the enum-typed Value at DispId 47.
        /// </summary>
        [DispId(0)] int _Value { [DispId(0)] [TypeLibFunc(0x0040)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.I4)] get; [DispId(0)] [TypeLibFunc(0x0040)] [param: In][param: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Value is read and written as the Constants_CheckBoxValue enum, marshaled as its
        /// underlying integer.
        /// </summary>
        [DispId(47)] Constants_CheckBoxValue Value { [DispId(47)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(47)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Another OLE_COLOR carried as a 32-bit uint, under DispId 41.
        /// </summary>
        [DispId(41)] [ComAliasName("stdole.OLE_COLOR")] uint CheckBoxMaskColor { [DispId(41)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: ComAliasName("stdole.OLE_COLOR")] get; [DispId(41)] [param: In][param: ComAliasName("stdole.OLE_COLOR")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [DispId(42)] bool CheckBoxUseMask { [DispId(42)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(42)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// CheckBoxGraphics uses the same split as Picture: the C# setter is the by-reference put
        /// and let_CheckBoxGraphics is the by-value put, both at DispId 43.
        /// </summary>
        stdole.StdPicture CheckBoxGraphics { [DispId(43)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(43)] [param: In][param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [SpecialName] [DispId(43)] void let_CheckBoxGraphics([In][MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal);
        /// <summary>
        /// TripleState crosses as a VARIANT_BOOL under DispId 44, like the other bool properties.
        /// </summary>
        [DispId(44)] bool TripleState { [DispId(44)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(44)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Windowless is the last slot in this interface, so any member added for a newer native
        /// version can only go after it without shifting existing slots.
        /// </summary>
        [DispId(67)] bool Windowless { [DispId(67)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.VariantBool)] get; [DispId(67)] [param: In][param: MarshalAs(UnmanagedType.VariantBool)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }
}
