/*
 * Declares the dual COM interface that .NET code uses to drive the frame control. The runtime
 * implements every member by calling into the COM object, so no managed code runs here. It
 * re-declares the members it inherits from ISSFrameBase because an imported interface's vtable
 * slots come only from its own member list, in declaration order. That order must therefore follow
 * the COM definition and must not be rearranged.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// DefaultMember makes _Caption the member reached by late-bound calls that name no member.
    /// FDual allows calls through either the vtable or IDispatch, so each DispId below must match
    /// the control's type library.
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
        /// get_TagVariant, let_TagVariant and set_TagVariant share DispId 39, so COM treats them as
        /// the read, by-value write and by-reference write of one property, marshaled as a VARIANT.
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

        /// <summary>
        /// set_ takes the value by ref, the form COM uses for assigning object references, while
        /// let_ passes a plain value.
        /// </summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_TagVariant([In()][MarshalAs(UnmanagedType.Struct)] ref object pVal);

        /// <summary>
        /// PreserveSig keeps the signature as written, so a failing HRESULT from this call is not
        /// raised as an exception. Members without it have a failing HRESULT turned into one.
        /// </summary>
        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// SoundFlags is an optional VARIANT, so callers may leave it out and pass only the sound
        /// name.
        /// </summary>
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
