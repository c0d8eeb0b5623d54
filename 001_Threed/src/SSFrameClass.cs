/*
 * Declares the runtime-callable wrapper class for the frame COM control, created from its class
 * Guid. It implements ISSFrame and SSFrame for calls, and DSSFrameEvents_Event for events routed
 * from the DSSFrameEvents source interface. Each member is extern, so the runtime forwards every
 * call to the COM object. The DispIds mirror ISSFrame's, and DefaultMember sends unnamed
 * late-bound calls to _Caption.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport(), ComSourceInterfaces("Threed.DSSFrameEvents\0\0"), ClassInterface(((short)(0))), Guid("2CF28E8B-8764-4240-A881-E4CEF1889253"), TypeLibType(((short)(38))), DefaultMember("_Caption")]
    
    public partial class SSFrameClass : object, ISSFrame, SSFrame, DSSFrameEvents_Event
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
        
        /// <summary>
        /// The read and both writes of TagVariant share DispId 39, so COM sees one property,
        /// returned here as a VARIANT marshaled to object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName(), DispId(39)]
        [return: MarshalAs(UnmanagedType.Struct)]
        virtual public extern object get_TagVariant();
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(39)]
        virtual public extern void let_TagVariant([MarshalAs(UnmanagedType.Struct), In()] object pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(39)]
        virtual public extern void set_TagVariant([MarshalAs(UnmanagedType.Struct), In()] ref object pVal);
        
        /// <summary>
        /// Refresh, PlaySoundFile and AboutBox are PreserveSig, so a failure the control reports is
        /// not raised as an exception; OLEDrag and the setters do raise one.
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
        
        /// <summary>
        /// DispId 56 matches ISSFrame's declaration; a different id would send late-bound calls to
        /// another member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(56)]
        virtual public extern void let_PictureBackground([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
    }
}
