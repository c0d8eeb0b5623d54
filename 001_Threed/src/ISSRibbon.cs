/*
 * Declares a COM interface through which .NET code calls an external control, adding font,
 * picture, cursor, tag, sound, refresh and drag members to those inherited from ISSButtonBase. The
 * runtime supplies no bodies: each call goes to the COM object's vtable, so member order and
 * signatures must match the control's type library exactly.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using stdole;

namespace Threed
{
    /// <summary>
    /// ComImport with this Guid means casting a COM object to the interface queries for this IID,
    /// and the cast throws if the object doesn't implement it.
    /// </summary>
    [ComImport]
    [Guid("936102E9-D288-483E-A85E-D43D2E60272F")]
    [DefaultMember("_Value")]
    [TypeLibType(4176)]
    public interface ISSRibbon : ISSButtonBase
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(-512)]
        void let_Font([In, MarshalAs(UnmanagedType.Interface)] StdFont pFont);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(-522)]
        void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(-523)]
        void let_Picture([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
        /// <summary>
        /// TagVariant's get, let and set accessors share one DispId because they are a single
        /// property; let assigns by value, while set passes the value by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x27)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_TagVariant();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x27)]
        void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)] object pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x27)]
        void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
        /// <summary>
        /// Because of PreserveSig and the void return, no failure code is turned into an exception
        /// here, unlike the members without PreserveSig.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-550)]
        void Refresh();
        /// <summary>
        /// SoundFlags is optional and is marshaled as a VARIANT, so any value type or none may be
        /// passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)] string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SoundFlags);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40), DispId(-552)]
        void AboutBox();
        /// <summary>
        /// OLEDrag lacks PreserveSig, so a failing result raises a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x610)]
        void OLEDrag();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x1c)]
        void let_PictureDisabled([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x1b)]
        void let_PictureDn([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x49)]
        void let_Shape([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [TypeLibFunc(0x40), DispId(0x1d)]
        void let_PictureUp([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x39)]
        void let_PictureDnDisabled([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
    }
}
