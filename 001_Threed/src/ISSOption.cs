/*
 * Declares the managed view of a COM control's dispatch interface, so .NET code can read and write
 * the control's properties and call its methods. No member has a managed body: each is a
 * runtime-implemented stub. The runtime marshals the arguments (BSTR strings, VARIANT objects,
 * interface pointers for StdFont and StdPicture) and forwards the call to the COM object that
 * answers to the interface GUID. No state is kept on the managed side, so every read goes back to
 * the control. Several object-typed properties pair their accessors with a separate let_ method on
 * the same dispatch ID.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using stdole;
    
    
    /// <summary>
    /// The GUID must equal the interface ID the COM object accepts in QueryInterface, or casting
    /// the object to this interface throws InvalidCastException. There is no InterfaceType
    /// attribute, so the runtime treats the interface as dual, and declaration order fixes the
    /// vtable slot each member binds to. Moving, inserting or removing a member shifts every later
    /// call onto the wrong native function. DefaultMember names _Value, the member carrying
    /// dispatch ID 0.
    /// </summary>
    [Guid("0722305B-207C-438F-9D4B-7B5069FCE8E7")]
    [TypeLibType(4176)]
    [DefaultMember("_Value")]
    [ComImport()]
    public interface ISSOption : ISSOptionBase
    {
        /// <summary>
        /// The DispId is repeated on the property and on both accessors so that late-bound
        /// IDispatch callers reach the same member number as the early-bound vtable call. A bool in
        /// a COM interface marshals as VARIANT_BOOL by default.
        /// </summary>
        [DispId(38)]
        bool ActiveColors
        {
            [DispId(38)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(38)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// This and the other short members carry a 16-bit signed value, so the range is -32768 to
        /// 32767, and callers holding an int must narrow it before assigning.
        /// </summary>
        [DispId(31)]
        short PictureAnimationDelay
        {
            [DispId(31)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(31)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(54)]
        bool PictureAnimationEnabled
        {
            [DispId(54)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(54)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// OLE_COLOR is carried as a uint. By the OLE convention, a value whose high byte is 0x80
        /// names a system color index; other values hold red in the low byte, then green, then
        /// blue, so 0x0000FF is pure red. The negative dispatch IDs here and below are the numbers
        /// OLE reserves for standard control properties.
        /// </summary>
        [DispId(-501)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint BackColor
        {
            [DispId(-501)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            get;
            [DispId(-501)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("stdole.OLE_COLOR")]
            set;
        }

        /// <summary>
        /// BackStyle and the other Constants_ members pass a C# enum, which marshals as its
        /// underlying integer. C# lets any integer be cast to the enum, so an undefined value is
        /// passed through unchecked.
        /// </summary>
        [DispId(-502)]
        Constants_BackStyle BackStyle
        {
            [DispId(-502)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(-502)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(12)]
        Constants_CaptionStyle CaptionStyle
        {
            [DispId(12)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(12)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(-514)]
        bool Enabled
        {
            [DispId(-514)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(-514)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// The Font property itself has no DispId; only its accessors do. Both accessors pass the
        /// StdFont as a COM interface pointer, and a null font is sent as a null pointer.
        /// </summary>
        StdFont Font
        {
            [DispId(-512)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(-512)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// let_Font shares dispatch ID -512 with Font, giving a second way to assign the font
        /// besides the set accessor. It holds its own vtable slot directly after the property's
        /// accessors, so the pair must stay together in this order.
        /// </summary>
        [DispId(-512)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_Font([In()] [MarshalAs(UnmanagedType.Interface)] StdFont pFont);

        [DispId(9)]
        Constants_Font3D Font3D
        {
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// FontBold, FontItalic, FontName, FontSize, FontStrikethru and FontUnderline each have
        /// their own dispatch ID (1 to 6), separate from Font's -512. Each carries the same
        /// TypeLibFunc flag on both accessors.
        /// </summary>
        [DispId(3)]
        bool FontBold
        {
            [DispId(3)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(3)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(4)]
        bool FontItalic
        {
            [DispId(4)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(4)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// FontName crosses as a BSTR in both directions. The interop marshaler allocates and frees
        /// the BSTR, and a null string goes out as a null BSTR.
        /// </summary>
        [DispId(1)]
        string FontName
        {
            [DispId(1)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// FontSize is a 32-bit float, so fractional sizes such as 10.5 are passed as they are.
        /// </summary>
        [DispId(2)]
        float FontSize
        {
            [DispId(2)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(2)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(5)]
        bool FontStrikethru
        {
            [DispId(5)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(5)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(6)]
        bool FontUnderline
        {
            [DispId(6)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(6)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(-513)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint ForeColor
        {
            [DispId(-513)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            get;
            [DispId(-513)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("stdole.OLE_COLOR")]
            set;
        }

        /// <summary>
        /// hWnd declares only a getter, so any assignment to it fails to compile. The handle
        /// arrives as a 32-bit int under the OLE_HANDLE alias.
        /// </summary>
        [DispId(-515)]
        [ComAliasName("stdole.OLE_HANDLE")]
        int hWnd
        {
            [DispId(-515)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_HANDLE")]
            get;
        }

        /// <summary>
        /// The four Marquee members use non-adjacent dispatch IDs (32, 33, 46, 60). A DispId only
        /// has to be unique per member, while the vtable slot comes from declaration order alone.
        /// </summary>
        [DispId(32)]
        short MarqueeDelay
        {
            [DispId(32)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(32)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(33)]
        Constants_MarqueeDirection MarqueeDirection
        {
            [DispId(33)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(33)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(46)]
        short MarqueeScrollAmount
        {
            [DispId(46)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(46)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(60)]
        Constants_MarqueeStyle MarqueeStyle
        {
            [DispId(60)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(60)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// MouseIcon follows the Font pattern. Its getter and setter pass the StdPicture as an
        /// interface pointer, and let_MouseIcon below offers a second put on the same dispatch ID
        /// -522. Picture and let_Picture repeat this with -523.
        /// </summary>
        StdPicture MouseIcon
        {
            [DispId(-522)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(-522)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(-522)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_MouseIcon([In()] [MarshalAs(UnmanagedType.Interface)] StdPicture pVal);

        [DispId(-521)]
        Constants_MousePointer MousePointer
        {
            [DispId(-521)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(-521)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(1551)]
        Constants_OLEDrop OLEDropMode
        {
            [DispId(1551)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1551)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        StdPicture Picture
        {
            [DispId(-523)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(-523)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(-523)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_Picture([In()] [MarshalAs(UnmanagedType.Interface)] StdPicture pVal);

        /// <summary>
        /// PictureAnimationCount, PictureFrame and PictureFrames are independent shorts. Nothing on
        /// the managed side checks one against another; any short value goes straight to the
        /// control.
        /// </summary>
        [DispId(68)]
        short PictureAnimationCount
        {
            [DispId(68)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(68)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(69)]
        short PictureFrame
        {
            [DispId(69)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(69)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(35)]
        short PictureFrames
        {
            [DispId(35)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(35)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// PictureMaskColor uses the same OLE_COLOR layout described for BackColor.
        /// </summary>
        [DispId(36)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint PictureMaskColor
        {
            [DispId(36)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            get;
            [DispId(36)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("stdole.OLE_COLOR")]
            set;
        }

        [DispId(70)]
        Constants_PictureMaskColorSource PictureMaskColorSource
        {
            [DispId(70)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(70)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(37)]
        bool PictureUseMask
        {
            [DispId(37)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(37)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// TagVariant has two put entries on dispatch ID 39. let_TagVariant sends the value as a
        /// VARIANT by value, while set_TagVariant passes it by reference. The [In] attribute on
        /// that ref parameter limits marshaling to the inbound direction.
        /// </summary>
        [DispId(39)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_TagVariant([In()] [MarshalAs(UnmanagedType.Struct)] object pVal);

        [DispId(39)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_TagVariant([In()] [MarshalAs(UnmanagedType.Struct)] ref object pVal);

        /// <summary>
        /// Refresh, PlaySoundFile and AboutBox use PreserveSig with a void return. A failing
        /// HRESULT from the control therefore raises no COMException and the caller sees nothing.
        /// Members without PreserveSig throw COMException on a failing HRESULT.
        /// </summary>
        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// Sound goes out as a BSTR. SoundFlags is Optional and marshaled as a VARIANT. A C# caller
        /// may omit it, and Type.Missing is then sent, which COM receives as a VARIANT of type
        /// VT_ERROR holding DISP_E_PARAMNOTFOUND, the standard marker for an absent argument.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PlaySoundFile([In()] [MarshalAs(UnmanagedType.BStr)] string Sound, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object SoundFlags);

        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        void AboutBox();

        /// <summary>
        /// OLEDrag's dispatch ID 1552 sits next to OLEDropMode's 1551. Unlike the three methods
        /// above it lacks PreserveSig, so a failure raises COMException.
        /// </summary>
        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDrag();

        /// <summary>
        /// Caption uses a standard negative dispatch ID yet is declared this far down. Its position
        /// sets its vtable slot, so it must not be moved up to group it with the other standard
        /// properties.
        /// </summary>
        [DispId(-518)]
        string Caption
        {
            [DispId(-518)]
            [TypeLibFunc(12)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(-518)]
            [TypeLibFunc(12)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(7)]
        Constants_AlignTo Alignment
        {
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(7)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        [DispId(40)]
        Constants_PictureAlignment PictureAlignment
        {
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(40)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Value and _Value both marshal a bool under the OLE_OPTEXCLUSIVE alias but use different
        /// dispatch IDs, 11 and 0.
        /// </summary>
        [DispId(11)]
        [ComAliasName("stdole.OLE_OPTEXCLUSIVE")]
        bool Value
        {
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_OPTEXCLUSIVE")]
            get;
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("stdole.OLE_OPTEXCLUSIVE")]
            set;
        }

        /// <summary>
        /// ID 0 is the COM default-member ID. Late-bound code that uses the object itself as a
        /// value, without naming a member, reads or writes this property, which is the member
        /// DefaultMember names.
        /// </summary>
        [DispId(0)]
        [ComAliasName("stdole.OLE_OPTEXCLUSIVE")]
        bool _Value
        {
            [DispId(0)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_OPTEXCLUSIVE")]
            get;
            [DispId(0)]
            [TypeLibFunc(64)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("stdole.OLE_OPTEXCLUSIVE")]
            set;
        }

        /// <summary>
        /// OptionBtnMaskColor and OptionBtnUseMask follow the same shape as PictureMaskColor and
        /// PictureUseMask, on IDs 41 and 42. The color uses the OLE_COLOR layout described for
        /// BackColor.
        /// </summary>
        [DispId(41)]
        [ComAliasName("stdole.OLE_COLOR")]
        uint OptionBtnMaskColor
        {
            [DispId(41)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("stdole.OLE_COLOR")]
            get;
            [DispId(41)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: ComAliasName("stdole.OLE_COLOR")]
            set;
        }

        [DispId(42)]
        bool OptionBtnUseMask
        {
            [DispId(42)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(42)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// OptionBtnGraphics follows the Picture pattern, with let_OptionBtnGraphics below sharing
        /// dispatch ID 43 and occupying the next vtable slot.
        /// </summary>
        StdPicture OptionBtnGraphics
        {
            [DispId(43)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(43)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(43)]
        [SpecialName()]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_OptionBtnGraphics([In()] [MarshalAs(UnmanagedType.Interface)] StdPicture pVal);

        [DispId(67)]
        bool Windowless
        {
            [DispId(67)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(67)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }

        /// <summary>
        /// OptionValue and DataValue are both BSTR strings on the neighboring IDs 47 and 48.
        /// </summary>
        [DispId(47)]
        string OptionValue
        {
            [DispId(47)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(47)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DataValue's accessors carry a different TypeLibFunc value from the rest of the
        /// interface, but they marshal exactly like OptionValue. As the last declared member it
        /// holds the final vtable slot, so a new member belongs after it only if the native
        /// interface also adds that member at its end.
        /// </summary>
        [DispId(48)]
        string DataValue
        {
            [DispId(48)]
            [TypeLibFunc(4204)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(48)]
            [TypeLibFunc(4204)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
