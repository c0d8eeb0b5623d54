/*
 * Declares a panel control's automation methods, reached only through IDispatch. Each call is
 * dispatched by its DispId, so those numbers, not the member order, pick the native method. -552
 * and -550 are the standard OLE DispIds for AboutBox and Refresh. PlaySoundFile sends its argument
 * as a VARIANT, so a value of any type can be passed.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport, DefaultMember("_Caption"), Guid("4D7DBEEF-4266-4BAF-AD17-B127FDAA8A49"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSPanel
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(30)]
        void PlaySoundFile([In, MarshalAs(UnmanagedType.Struct)] object SoundFile);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-552), TypeLibFunc((short) 0x40)]
        void AboutBox();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-550)]
        void Refresh();
        /// <summary>
        /// 0x610 is 1552, the same DispId the vtable interfaces give OLEDrag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x610)]
        void OLEDrag();
    }
}
