/*
 * Declares the option control's dispatch interface: four methods without managed bodies, each
 * invoked through IDispatch by its DispId, and the DispIds match those of the check control's
 * interface.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("32BB0343-D614-4282-9FBE-903AFCA22E89")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("_Value")]
    public interface DSSOption
    {
        [DispId(-550)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Refresh();
        
        /// <summary>
        /// UnmanagedType.Struct on an object sends SoundFile as a VARIANT, so a caller may pass any
        /// value that COM can wrap in one.
        /// </summary>
        [DispId(30)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlaySoundFile([MarshalAs(UnmanagedType.Struct)] [In()] object SoundFile);
        
        [DispId(-552)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AboutBox();
        
        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEDrag();
    }
}
