/*
 * Declares the command button's dual COM interface. Its members repeat ISSButtonBase's in the same
 * order, so the vtable layout matches the base one, and DoClick is appended as the final slot. Its
 * TypeLibType flags are the named form of the 4176 used by the base interfaces.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [DefaultMember("_Value")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("EDAACF7B-EE72-4C36-93E9-7D39F1039400")]
    public interface ISSCommand : ISSButtonBase
    {
        
        #region ISSCommand Members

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
        /// The TagVariant accessors share DispId 39; the get returns a VARIANT converted to object,
        /// while set_ takes the VARIANT by ref.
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

        /// <summary>
        /// Refresh, PlaySoundFile, AboutBox and DoClick keep PreserveSig, so a failing native
        /// result is dropped; the other members throw a COMException instead.
        /// </summary>
        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// SoundFlags is Optional, so a C# caller may omit it; Type.Missing is then passed, and it
        /// is marshaled as a parameter-not-found VARIANT.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PlaySoundFile([In()][MarshalAs(UnmanagedType.BStr)] string Sound, [In()][Optional()][MarshalAs(UnmanagedType.Struct)] object SoundFlags);

        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AboutBox();

        /// <summary>
        /// DispId 1552 is 0x610, matching the OLEDrag method of DSSPanel.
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

        /// <summary>
        /// -551 is the standard OLE DispId for DoClick; as the last member it takes the slot after
        /// let_Shape.
        /// </summary>
        [DispId(-551)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DoClick();

        #endregion
    }
}
