/*
 * Declares the hidden dual COM base interface of the frame control, derived from ISSBase and
 * extended by ISSFrame. It carries setters for font, mouse icon, picture and background picture,
 * and by-value and by-reference writes of TagVariant. It also declares refresh, sound playback,
 * the about box and OLE drag, and the runtime forwards each of these calls to the COM object.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid must equal the interface ID in the control's type library, because QueryInterface
    /// uses it to obtain this vtable.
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

        /// <summary>
        /// Both writes of TagVariant use DispId 39; this interface declares no read of it, so
        /// reading the tag goes through ISSFrame's get_TagVariant.
        /// </summary>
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

        /// <summary>
        /// Hiding AboutBox in the type library keeps it out of object browsers, but callers can
        /// still invoke it.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AboutBox();

        /// <summary>
        /// Without PreserveSig, a failing HRESULT from OLEDrag is raised as an exception, unlike
        /// Refresh, PlaySoundFile and AboutBox.
        /// </summary>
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
