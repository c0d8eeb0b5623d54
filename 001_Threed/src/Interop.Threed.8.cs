namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Method order in this ComImport interface fixes the vtable slots for the dual interface;
    /// members inherited from ISSButtonBase come first, so reordering or inserting here shifts
    /// every later slot.
    /// </summary>
    [ComImport()]
    [DefaultMember("_Value")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("EDAACF7B-EE72-4C36-93E9-7D39F1039400")]
    public interface ISSCommand : ISSButtonBase
    {
        
        #region ISSCommand Members

        /// <summary>
        /// DISPID_FONT (-512) is the standard dispatch id, so late-bound callers reach this through
        /// IDispatch by number as well as by name; changing it breaks that lookup.
        /// </summary>
        [DispId(-512)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Font([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdFont pFont);

        [DispId(-522)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_MouseIcon([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(-523)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Picture([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_TagVariant();

        /// <summary>
        /// let_TagVariant and set_TagVariant share DispId 39 and differ only in COM invoke kind:
        /// let passes the value, set passes it by reference as a property-put-ref would. Keep both
        /// and their order in the vtable.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_TagVariant([In()][MarshalAs(UnmanagedType.Struct)]object pVal);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_TagVariant([In()][MarshalAs(UnmanagedType.Struct)] ref object pVal);

        /// <summary>
        /// PreserveSig means a failing HRESULT from the control is not turned into an exception;
        /// callers of Refresh get no error signal.
        /// </summary>
        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// SoundFlags is optional; when a managed caller omits it, interop passes a
        /// missing-parameter VARIANT rather than null.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PlaySoundFile([In()][MarshalAs(UnmanagedType.BStr)] string Sound, [In()][Optional()][MarshalAs(UnmanagedType.Struct)] object SoundFlags);

        /// <summary>
        /// AboutBox is hidden in the type library so design tools do not list it, but it stays
        /// callable from code.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AboutBox();

        /// <summary>
        /// OLEDrag has no PreserveSig, so an HRESULT failure from the control surfaces as a
        /// COMException, unlike Refresh or DoClick.
        /// </summary>
        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDrag();

        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_PictureDisabled([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_PictureDn([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(73)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Shape([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(-551)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DoClick();

        #endregion
    }
    
    /// <summary>
    /// The GUID and member order must match the control's type library exactly, because ComImport
    /// binds to the existing COM interface rather than defining a new one.
    /// </summary>
    [ComImport()]
    [Guid("6B976287-3692-11D0-9B8A-0000C0F04C96")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface ISSDataObject
    {
        
        #region ISSDataObject Members

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// sFormat is a 16-bit clipboard format number; GetFormat with the same value reports
        /// whether GetData can return data for it.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetData([In()] short sFormat);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetFormat([In()] short sFormat);

        /// <summary>
        /// Both arguments are optional VARIANTs, so SetData can be called with a value only, a
        /// format only, or both.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetData([In()][MarshalAs(UnmanagedType.Struct)][Optional()] object vValue, [In()][MarshalAs(UnmanagedType.Struct)][Optional()] object vFormat);

        #endregion
    }
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("6B976285-3692-11D0-9B8A-0000C0F04C96")]
    public interface ISSDataObjectFiles : System.Collections.IEnumerable
    {
        
        #region ISSDataObjectFiles Members

        /// <summary>
        /// vIndex is optional; when omitted the file name is added without a position argument and
        /// the control decides where it goes.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In()][MarshalAs(UnmanagedType.BStr)] string bstrFilename, [In()][MarshalAs(UnmanagedType.Struct)] [Optional()] object vIndex);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()][MarshalAs(UnmanagedType.Struct)] object vIndex);

        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the returned IEnumVARIANT as a
        /// managed IEnumerator, which is what lets foreach walk the file list; the new modifier
        /// hides IEnumerable.GetEnumerator so this COM slot is used.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        #endregion
    }
    
    /// <summary>
    /// The members re-declared from ISSFrameBase must keep the same DispIds and signatures;
    /// redeclaring them here also reserves their vtable slots for this derived interface.
    /// </summary>
    [ComImport()]
    [Guid("D678A4B8-9236-4283-99FB-5FC707E07025")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("_Caption")]
    public interface ISSFrame : ISSFrameBase
    {

        #region ISSFrame Members

        [DispId(-512)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Font([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdFont pFont);

        [DispId(-522)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_MouseIcon([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(-523)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Picture([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        /// <summary>
        /// Unlike ISSFrameBase, this interface also declares get_TagVariant, so the tag value can
        /// only be read through ISSFrame.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_TagVariant();

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_TagVariant([In()][MarshalAs(UnmanagedType.Struct)]object pVal);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_TagVariant([In()][MarshalAs(UnmanagedType.Struct)] ref object pVal);

        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PlaySoundFile([In()][MarshalAs(UnmanagedType.BStr)] string Sound, [In()][Optional()][MarshalAs(UnmanagedType.Struct)] object SoundFlags);

        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AboutBox();

        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDrag();

        /// <summary>
        /// DispId 56 matches the same member in ISSFrameBase; both must agree for late-bound calls
        /// to reach one property.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_PictureBackground([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        #endregion

    }
    
    /// <summary>
    /// Base for ISSFrame; its slots follow those of ISSBase, so its member order is fixed by the
    /// COM layout.
    /// </summary>
    [ComImport()]
    [Guid("FE8E0864-F862-4B75-A324-A9BBFBCA74EF")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ISSFrameBase : ISSBase
    {
        
        #region ISSFrameBase Members

        [DispId(-512)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Font([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdFont pFont);

        [DispId(-522)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_MouseIcon([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(-523)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Picture([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_TagVariant([In()][MarshalAs(UnmanagedType.Struct)] object pVal);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_TagVariant([In()][MarshalAs(UnmanagedType.Struct)] ref object pVal);

        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PlaySoundFile([In()][MarshalAs(UnmanagedType.BStr)] string Sound, [In()][Optional()][MarshalAs(UnmanagedType.Struct)] object SoundFlags);

        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AboutBox();

        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDrag();

        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_PictureBackground([In()][MarshalAs(UnmanagedType.Interface)]global::stdole.StdPicture pVal);

        #endregion

    }


}
