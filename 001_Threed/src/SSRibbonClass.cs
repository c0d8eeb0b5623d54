/*
 * Exposes a native COM ribbon control to .NET as a runtime-callable class. Each member shown is an
 * extern stub whose body the runtime supplies, so every call goes through COM to the native object
 * instead of running managed code. Property writers appear as let_ (assign by value) and set_
 * (assign by reference) accessors tied to dispatch IDs, which late-bound callers use to find them.
 * Events raised by the native object reach managed handlers through the source interface named in
 * the class attributes.
 */
namespace Threed {
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [DefaultMember("_Value")]
    [ComImport()]
    [ComSourceInterfaces("Threed.DSSRibbonEvents\0\0")]
    [Guid("A2976EE4-400E-4E8C-9C57-192F3EF72001")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate)]
    public partial class SSRibbonClass : ISSRibbon, SSRibbon, DSSRibbonEvents_Event {
        
        /// <summary>
        /// Dispatch ID -512 is the standard OLE font property ID, so containers that look up the
        /// stock font property by ID reach this setter.
        /// </summary>
        [DispId(-512)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_Font([In, MarshalAs(UnmanagedType.Interface)] stdole.StdFont pFont) ;
        
        /// <summary>
        /// -522 is the standard OLE mouse-icon ID, and -523 below is the standard picture ID.
        /// </summary>
        [DispId(-522)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
        
        [DispId(-523)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_Picture([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
        
        /// <summary>
        /// The three TagVariant accessors share dispatch ID 39 and COM tells them apart by invoke
        /// kind (property get, put, put by reference), so changing one ID without the others would
        /// split the property.
        /// </summary>
        [DispId(39)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_TagVariant() ;
        
        /// <summary>
        /// let_ assigns the VARIANT by value, while set_ below passes it by reference, matching a
        /// put-by-reference assignment.
        /// </summary>
        [DispId(39)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)] object pVal) ;
        
        [DispId(39)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)] ref object pVal) ;
        /// <summary>
        /// -550 is the standard refresh ID; PreserveSig with a void return means a failure code
        /// from the native call is not turned into an exception.
        /// </summary>
        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Refresh() ;
        
        /// <summary>
        /// SoundFlags is marshalled as a VARIANT and may be omitted; C# callers then pass
        /// Type.Missing, which COM receives as a missing parameter.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)] string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SoundFlags) ;
        
        /// <summary>
        /// -552 is the standard about-box ID; the hidden flag keeps it out of type-library
        /// browsers, but it stays callable.
        /// </summary>
        [DispId(-552)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AboutBox() ;
        [DispId(1552)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void OLEDrag() ;
        
        [DispId(28)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_PictureDisabled([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
        
        [DispId(27)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_PictureDn([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
        
        /// <summary>
        /// Shape is set from a picture, not a number, and the image crosses COM as a StdPicture
        /// interface.
        /// </summary>
        [DispId(73)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_Shape([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
        
        /// <summary>
        /// Hidden like AboutBox, so tools listing the type library do not show it, though callers
        /// can still set it.
        /// </summary>
        [DispId(29)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void let_PictureUp([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
        
        [DispId(57)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_PictureDnDisabled([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal) ;
    }
}
