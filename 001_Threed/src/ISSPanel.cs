/*
 * Declares the managed view of a COM dual interface for a control-like object with caption, font,
 * colour, bevel, flood fill, marquee and picture animation settings, so .NET code can drive it
 * through the runtime's COM interop. No member has a managed body. Each accessor and method is
 * marked InternalCall, so a call on an object cast to this interface is forwarded by the runtime
 * to the COM object, through the vtable or, when late bound, through IDispatch by DispId. Some
 * properties have both a C# setter and a let_ method that share one DispId, which gives callers
 * both COM put forms. The interface extends ISSFrameBase and makes _Caption its default member.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Threed
{
    /// <summary>
    /// ComImport marks the interface as defined in COM. The Guid is the interface ID the runtime
    /// asks the object for on a cast, so a wrong value makes casting a live object throw
    /// InvalidCastException. FDual and FDispatchable make it reachable through both the vtable and
    /// IDispatch, and FHidden hides it from type browsers. Vtable calls go by slot in declaration
    /// order, so inserting, removing or reordering any member shifts every later slot and breaks
    /// calls on a live object.
    /// </summary>
    [ComImport]
    [Guid("54E2426B-6DE2-4240-82EF-B742ECD0A92F")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("_Caption")]
    public interface ISSPanel : ISSFrameBase
    {
        /// <summary>
        /// bool on this dual interface marshals as a COM VARIANT_BOOL, so true travels as -1 and
        /// false as 0; this holds for every bool property declared here.
        /// </summary>
        [DispId(38)]
        bool ActiveColors
        {
            // [param: In] makes the assigned value flow only into the COM object; nothing is
            // copied back to the caller after the setter returns.
            [param: In]
            [DispId(38)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(38)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// short maps to a 16-bit signed COM integer, so only -32768 to 32767 can be sent, and an
        /// int needs an explicit cast, e.g. PictureAnimationDelay = (short)100.
        /// </summary>
        [DispId(31)]
        short PictureAnimationDelay
        {
            [param: In]
            [DispId(31)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(31)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(54)]
        bool PictureAnimationEnabled
        {
            [param: In]
            [DispId(54)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(54)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Negative DispIds lie in the range OLE reserves for standard stock properties and
        /// methods, which lets hosts find BackColor, ForeColor, Enabled, Font and similar members
        /// by their stock IDs. OLE_COLOR arrives as a 32-bit uint whose RGB bytes are laid out as
        /// 0x00BBGGRR, so pure red is 0x000000FF, not 0xFF0000.
        /// </summary>
        [DispId(-501)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint BackColor
        {
            // ComAliasName only records in metadata that the type library called this value
            // OLE_COLOR; it does not change how the uint is marshaled.
            [param: In]
            [DispId(-501)]
            [param: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-501)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Enum-typed properties marshal as their underlying integer. The control receives the
        /// numeric value of the Constants_ member, and a cast integer that the enum does not define
        /// is passed through without any managed-side check.
        /// </summary>
        [DispId(-502)]
        Constants_BackStyle BackStyle
        {
            [param: In]
            [DispId(-502)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-502)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(12)]
        Constants_CaptionStyle CaptionStyle
        {
            [param: In]
            [DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(-514)]
        bool Enabled
        {
            [param: In]
            [DispId(-514)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-514)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The DispId sits on each accessor rather than on the property, so both get and set reach
        /// -512. MarshalAs Interface passes the StdFont as a COM interface pointer instead of a
        /// VARIANT.
        /// </summary>
        stdole.StdFont Font
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(-512)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(-512)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// let_Font shares DispId -512 with Font. A COM property can have a by-value put (let) and
        /// a by-reference put (set). The C# setter covers one of them, and this SpecialName method
        /// exposes the let form, so a caller that needs it writes let_Font(font) instead of
        /// assigning Font.
        /// </summary>
        [DispId(-512)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Font([In, MarshalAs(UnmanagedType.Interface)]stdole.StdFont pFont);

        [DispId(9)]
        Constants_Font3D Font3D
        {
            [param: In]
            [DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// TypeLibFunc(64) is TypeLibFuncFlags.FHidden. It hides FontBold from object browsers but
        /// not from callers. FontBold, FontItalic, FontName, FontSize, FontStrikethru and
        /// FontUnderline each use their own DispId from 1 to 6, separate from the Font object's
        /// -512.
        /// </summary>
        [DispId(3)]
        bool FontBold
        {
            [param: In]
            [DispId(3)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(3)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(4)]
        bool FontItalic
        {
            [param: In]
            [DispId(4)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(4)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MarshalAs BStr sends the string as a COM BSTR. The runtime allocates it for the call and
        /// frees it afterwards, and a BSTR returned by the getter is converted to a managed string
        /// and released; a null string travels as a null BSTR.
        /// </summary>
        [DispId(1)]
        string FontName
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// float maps to a 4-byte COM single, so a double needs a cast, e.g. FontSize =
        /// (float)10.5.
        /// </summary>
        [DispId(2)]
        float FontSize
        {
            [param: In]
            [DispId(2)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(2)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(5)]
        bool FontStrikethru
        {
            [param: In]
            [DispId(5)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(5)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(6)]
        bool FontUnderline
        {
            [param: In]
            [DispId(6)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(6)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(-513)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint ForeColor
        {
            [param: In]
            [DispId(-513)]
            [param: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-513)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// hWnd has only a getter, so assigning it does not compile. The OLE_HANDLE arrives as a
        /// 32-bit int; to use it with APIs taking IntPtr, wrap it, e.g. new IntPtr(panel.hWnd).
        /// </summary>
        [DispId(-515)]
        [ComAliasName("stdole.OLE_HANDLE")]
        int hWnd
        {
            [DispId(-515)]
            [return: ComAliasName("stdole.OLE_HANDLE")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// No range is checked on the managed side. Any check on delay or scroll amount happens in
        /// the COM object, and because this setter lacks PreserveSig, a failing HRESULT from it is
        /// raised as an exception.
        /// </summary>
        [DispId(32)]
        short MarqueeDelay
        {
            [param: In]
            [DispId(32)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(32)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(33)]
        Constants_MarqueeDirection MarqueeDirection
        {
            [param: In]
            [DispId(33)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(33)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(46)]
        short MarqueeScrollAmount
        {
            [param: In]
            [DispId(46)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(46)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(60)]
        Constants_MarqueeStyle MarqueeStyle
        {
            [param: In]
            [DispId(60)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(60)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MouseIcon pairs its setter with let_MouseIcon below, both on the stock DispId -522, in
        /// the same way Font pairs with let_Font.
        /// </summary>
        stdole.StdPicture MouseIcon
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(-522)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(-522)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// By-value put form for DispId -522, called directly when that form is needed instead of
        /// assigning MouseIcon.
        /// </summary>
        [DispId(-522)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)]stdole.StdPicture pVal);

        [DispId(-521)]
        Constants_MousePointer MousePointer
        {
            [param: In]
            [DispId(-521)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-521)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1551)]
        Constants_OLEDrop OLEDropMode
        {
            [param: In]
            [DispId(1551)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(1551)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Picture uses the stock DispId -523 and is paired with let_Picture below in the same way
        /// as Font and let_Font.
        /// </summary>
        stdole.StdPicture Picture
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(-523)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(-523)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// By-value put form for DispId -523; like the other let_ methods, it takes the picture as
        /// an interface pointer.
        /// </summary>
        [DispId(-523)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_Picture([In, MarshalAs(UnmanagedType.Interface)]stdole.StdPicture pVal);

        [DispId(68)]
        short PictureAnimationCount
        {
            [param: In]
            [DispId(68)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(68)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(69)]
        short PictureFrame
        {
            [param: In]
            [DispId(69)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(69)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(35)]
        short PictureFrames
        {
            [param: In]
            [DispId(35)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(35)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Same OLE_COLOR layout as BackColor, e.g. a green mask key is 0x0000FF00.
        /// </summary>
        [DispId(36)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint PictureMaskColor
        {
            [param: In]
            [DispId(36)]
            [param: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(36)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(70)]
        Constants_PictureMaskColorSource PictureMaskColorSource
        {
            [param: In]
            [DispId(70)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(70)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(37)]
        bool PictureUseMask
        {
            [param: In]
            [DispId(37)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(37)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// MarshalAs Struct passes the object as a COM VARIANT, so a boxed C# int arrives as a
        /// 4-byte integer variant and a string as a BSTR variant. This let form passes the variant
        /// by value under DispId 39.
        /// </summary>
        [DispId(39)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)]object pVal);

        /// <summary>
        /// Same DispId 39 as let_TagVariant, but pVal is ref, so a pointer to the caller's variant
        /// is passed and the caller must supply a variable, e.g. object v = 5;
        /// panel.set_TagVariant(ref v).
        /// </summary>
        [DispId(39)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)]ref object pVal);

        /// <summary>
        /// PreserveSig stops the runtime from turning a failing HRESULT into an exception. With a
        /// void return, Refresh, PlaySoundFile and AboutBox hand the caller no result, unlike
        /// OLEDrag and the property accessors, which raise failures as exceptions.
        /// </summary>
        [DispId(-550)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// Sound goes as a BSTR. SoundFlags is an Optional VARIANT, so a C# caller may omit it; the
        /// compiler then passes Type.Missing for this ComImport method, and it reaches the control
        /// as a missing-argument VARIANT.
        /// </summary>
        [DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)]string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)]object SoundFlags);

        /// <summary>
        /// Hidden from browsers through TypeLibFunc(64), like the individual font fields; it shares
        /// the PreserveSig behaviour described for Refresh.
        /// </summary>
        [DispId(-552)]
        [TypeLibFunc(64)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();

        /// <summary>
        /// Without PreserveSig, a failing HRESULT from OLEDrag is raised as a managed exception,
        /// usually COMException. OLEDrag uses DispId 1552, next to OLEDropMode's 1551.
        /// </summary>
        [DispId(1552)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDrag();

        [DispId(61)]
        Constants_PictureBackgroundStyle PictureBackgroundStyle
        {
            [param: In]
            [DispId(61)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(61)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PictureBackground and let_PictureBackground both use DispId 56, a non-negative ID
        /// specific to this control, and follow the same set and let pairing as Picture.
        /// </summary>
        stdole.StdPicture PictureBackground
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(56)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(56)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(56)]
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        void let_PictureBackground([In, MarshalAs(UnmanagedType.Interface)]stdole.StdPicture pVal);

        /// <summary>
        /// ClipControls is a plain bool at DispId 63 and marshals as VARIANT_BOOL, like the other
        /// bool properties.
        /// </summary>
        [DispId(63)]
        bool ClipControls
        {
            [param: In]
            [DispId(63)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(63)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(76)]
        bool PictureBackgroundUseMask
        {
            [param: In]
            [DispId(76)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(76)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Caption uses the stock caption DispId -518, while _Caption at DispId 0 is a separate
        /// member. TypeLibFunc(4156) carries type-library function flags as metadata and does not
        /// change how C# makes the call.
        /// </summary>
        [DispId(-518)]
        string Caption
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(-518)]
            [TypeLibFunc(4156)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(-518)]
            [TypeLibFunc(4156)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(13)]
        short BevelWidth
        {
            [param: In]
            [DispId(13)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(13)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(-505)]
        short BorderWidth
        {
            [param: In]
            [DispId(-505)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-505)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// BevelOuter and BevelInner take the same Constants_Bevel values but use separate DispIds
        /// 14 and 15, so each is set on its own through this interface.
        /// </summary>
        [DispId(14)]
        Constants_Bevel BevelOuter
        {
            [param: In]
            [DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(14)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(15)]
        Constants_Bevel BevelInner
        {
            [param: In]
            [DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(15)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(16)]
        bool RoundedCorners
        {
            [param: In]
            [DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(17)]
        bool Outline
        {
            [param: In]
            [DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// FloodType, FloodColor, FloodPercent and FloodShowPct use consecutive DispIds 18 to 21;
        /// FloodFillStyle, declared last, is at 59.
        /// </summary>
        [DispId(18)]
        Constants_FloodType FloodType
        {
            [param: In]
            [DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(18)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// FloodColor is an OLE_COLOR with the same 0x00BBGGRR layout as BackColor.
        /// </summary>
        [DispId(19)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint FloodColor
        {
            [param: In]
            [DispId(19)]
            [param: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(19)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// FloodPercent is a 16-bit signed value with no managed-side range check; whatever limits
        /// apply are enforced by the COM object, if at all.
        /// </summary>
        [DispId(20)]
        short FloodPercent
        {
            [param: In]
            [DispId(20)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(20)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(21)]
        bool FloodShowPct
        {
            [param: In]
            [DispId(21)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(21)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DispId 0 is the standard DISPID_VALUE, the default member that DefaultMember names
        /// above, so late-bound callers that read or assign the object itself reach this property.
        /// FHidden keeps it out of browsers while Caption stays visible.
        /// </summary>
        [DispId(0)]
        string _Caption
        {
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Alignment and PictureAlignment both take Constants_Alignment values but use separate
        /// DispIds, 7 and 40, so text and picture alignment are set independently.
        /// </summary>
        [DispId(7)]
        Constants_Alignment Alignment
        {
            [param: In]
            [DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// ShadowColor takes a Constants_ShadowColor enum value rather than an OLE_COLOR uint, and
        /// it is hidden by flag 64.
        /// </summary>
        [DispId(8)]
        Constants_ShadowColor ShadowColor
        {
            [param: In]
            [DispId(8)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(8)]
            [TypeLibFunc(64)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// AutoSize uses the stock DispId -500 but takes the Constants_AutoSizePanel enum instead
        /// of a bool.
        /// </summary>
        [DispId(-500)]
        Constants_AutoSizePanel AutoSize
        {
            [param: In]
            [DispId(-500)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(-500)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(40)]
        Constants_Alignment PictureAlignment
        {
            [param: In]
            [DispId(40)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(40)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// FloodFillStyle is the last declared member. A new member appended after it takes the
        /// next vtable slot without shifting any existing one, whereas anything inserted above it
        /// moves every later slot.
        /// </summary>
        [DispId(59)]
        Constants_FloodFillStyle FloodFillStyle
        {
            [param: In]
            [DispId(59)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            set;
            [DispId(59)]
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
