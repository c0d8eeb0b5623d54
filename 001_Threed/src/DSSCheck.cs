/*
 * Declares the check control's dispatch interface, whose four methods the runtime invokes through
 * IDispatch by DispId; -550 and -552 are the stock Refresh and AboutBox identifiers. DefaultMember
 * names _Value as the member that late binding uses when no name is given.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport()]
    [Guid("BA6DDFF3-7075-4831-A995-B5A72F87D896")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("_Value")]
    public interface DSSCheck
    {

        [DispId(-550)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// The object argument is marshalled as a VARIANT.
        /// </summary>
        [DispId(30)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PlaySoundFile([In][MarshalAs(UnmanagedType.Struct)] object SoundFile);

        [DispId(-552)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AboutBox();

        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDrag();
    }
}
