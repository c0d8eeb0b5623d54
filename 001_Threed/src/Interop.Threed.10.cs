namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComSourceInterfaces names DSSFrameEvents with double null termination, which is the format
    /// the attribute requires for its list of event interface names.
    /// </summary>
    [ComImport(), ComSourceInterfaces("Threed.DSSFrameEvents\0\0"), ClassInterface(((short)(0))), Guid("2CF28E8B-8764-4240-A881-E4CEF1889253"), TypeLibType(((short)(38))), DefaultMember("_Caption")]
    
    public partial class SSFrameClass : object, ISSFrame, SSFrame, DSSFrameEvents_Event
    {
        /// <summary>
        /// The negative DispIds are standard stock-property IDs: -512 for Font, -522 for MouseIcon,
        /// -523 for Picture; hosts rely on these exact values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(-512)]
        virtual public extern void let_Font([MarshalAs(UnmanagedType.Interface), In()] stdole.StdFont pFont);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(-522)]
        virtual public extern void let_MouseIcon([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(-523)]
        virtual public extern void let_Picture([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName(), DispId(39)]
        [return: MarshalAs(UnmanagedType.Struct)]
        virtual public extern object get_TagVariant();
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(39)]
        virtual public extern void let_TagVariant([MarshalAs(UnmanagedType.Struct), In()] object pVal);
        
        /// <summary>
        /// let_TagVariant and set_TagVariant share DispId 39 with get_TagVariant; the let form
        /// passes the value, while the set form passes it by reference, matching COM's put and
        /// putref for the same property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(39)]
        virtual public extern void set_TagVariant([MarshalAs(UnmanagedType.Struct), In()] ref object pVal);
        
        /// <summary>
        /// PreserveSig keeps the raw native signature, so a failing HRESULT from Refresh is not
        /// turned into a managed exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-550)]
        virtual public extern void Refresh();
        
        /// <summary>
        /// SoundFlags is Optional; when omitted, interop passes a missing-argument VARIANT, so the
        /// control picks its own default flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        virtual public extern void PlaySoundFile([MarshalAs(UnmanagedType.BStr), In()] string Sound, [MarshalAs(UnmanagedType.Struct), In(), Optional()] object SoundFlags);
        
        /// <summary>
        /// TypeLibFunc flag 64 marks AboutBox as hidden in the type library, so browsers do not
        /// list it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552), TypeLibFunc(((short)(64)))]
        virtual public extern void AboutBox();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1552)]
        virtual public extern void OLEDrag();
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(56)]
        virtual public extern void let_PictureBackground([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
    }
    /// <summary>
    /// DefaultMember points at _Value, so default-member access on this class resolves to that
    /// property rather than to a method.
    /// </summary>
    [ComImport(), ComSourceInterfaces("Threed.DSSCommandEvents\0\0"), ClassInterface(((short)(0))), Guid("41B59E47-D95F-4D2D-837C-CDF232C8C61D"), TypeLibType(((short)(38))), DefaultMember("_Value")]
    public partial class SSCommandClass : object, ISSCommand, SSCommand, DSSCommandEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(-512)]
        virtual public extern void let_Font([MarshalAs(UnmanagedType.Interface), In()] stdole.StdFont pFont);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(-522)]
        virtual public extern void let_MouseIcon([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(-523)]
        virtual public extern void let_Picture([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName(), DispId(39)]
        [return: MarshalAs(UnmanagedType.Struct)]
        virtual public extern object get_TagVariant();
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(39)]
        virtual public extern void let_TagVariant([MarshalAs(UnmanagedType.Struct), In()] object pVal);

        /// <summary>
        /// Same DispId 39 as the getter and the let form; this by-reference overload is the putref
        /// accessor, so both setters must keep the getter's DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(39)]
        virtual public extern void set_TagVariant([MarshalAs(UnmanagedType.Struct), In()] ref object pVal);
        
        /// <summary>
        /// PreserveSig means a native failure here is not raised as an exception, unlike the
        /// property setters without it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-550)]
        virtual public extern void Refresh();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        virtual public extern void PlaySoundFile([MarshalAs(UnmanagedType.BStr), In()] string Sound, [MarshalAs(UnmanagedType.Struct), In(), Optional()] object SoundFlags);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552), TypeLibFunc(((short)(64)))]
        virtual public extern void AboutBox();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1552)]
        virtual public extern void OLEDrag();
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(28)]
        virtual public extern void let_PictureDisabled([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(27)]
        virtual public extern void let_PictureDn([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(73)]
        virtual public extern void let_Shape([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        /// <summary>
        /// DispId -551 is the standard ID for the stock DoClick method.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-551)]
        virtual public extern void DoClick();
    }
    
    [ComImport(), ClassInterface(((short)(0))), Guid("6B976286-3692-11D0-9B8A-0000C0F04C96")]
    
    public class SSDataObjectClass : object, ISSDataObject, SSDataObject
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        virtual public extern void Clear();
        
        /// <summary>
        /// sFormat is a clipboard format code; the data comes back as a VARIANT, so the managed
        /// type depends on the format asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        virtual public extern object GetData([In()] short sFormat);
        
        /// <summary>
        /// Reports whether data in the given format is present; it does not fetch it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        virtual public extern bool GetFormat([In()] short sFormat);
        
        /// <summary>
        /// Both arguments are Optional VARIANTs, so a format can be set without a value, or a value
        /// without a format.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        virtual public extern void SetData([MarshalAs(UnmanagedType.Struct), In(), Optional()] object vValue, [MarshalAs(UnmanagedType.Struct), In(), Optional()] object vFormat);
    }
    
    [ComImport(), ClassInterface(((short)(0))), Guid("6B976284-3692-11D0-9B8A-0000C0F04C96")]
    
    public class SSDataObjectFilesClass : object, ISSDataObjectFiles, SSDataObjectFiles, System.Collections.IEnumerable
    {
        /// <summary>
        /// vIndex is optional; when it is omitted, the position of the new filename is left to the
        /// native collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        virtual public extern void Add([MarshalAs(UnmanagedType.BStr), In()] string bstrFilename, [MarshalAs(UnmanagedType.Struct), In(), Optional()] object vIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        virtual public extern void Clear();
        
        /// <summary>
        /// vIndex is a VARIANT, so both the index type and its range are checked by the native
        /// collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        virtual public extern void Remove([MarshalAs(UnmanagedType.Struct), In()] object vIndex);
        
        /// <summary>
        /// The return value is marshalled through the framework's enumerator-to-IEnumVARIANT custom
        /// marshaler, so foreach over this collection walks the COM enumerator behind DispId -4;
        /// the attribute fixes the marshaler's assembly identity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(((short)(64))), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler,"+
            " CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d5"+
            "0a3a")]
        virtual public extern System.Collections.IEnumerator GetEnumerator();
    }
}
