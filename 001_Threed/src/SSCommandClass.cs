/*
 * Declares the runtime-callable wrapper class for the command button COM control; constructing it
 * creates the COM object registered under the class Guid. Each extern member is forwarded by the
 * runtime to that object. DSSCommandEvents_Event, tied by ComSourceInterfaces to the
 * DSSCommandEvents source interface, lets .NET handlers receive the control's events through COM
 * connection points. DefaultMember makes _Value the target of unnamed late-bound calls.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport(), ComSourceInterfaces("Threed.DSSCommandEvents\0\0"), ClassInterface(((short)(0))), Guid("41B59E47-D95F-4D2D-837C-CDF232C8C61D"), TypeLibType(((short)(38))), DefaultMember("_Value")]
    public partial class SSCommandClass : object, ISSCommand, SSCommand, DSSCommandEvents_Event
    {
        /// <summary>
        /// Each member is virtual extern with InternalCall, so it has no managed body, and its
        /// DispId must match the type library for late-bound calls to reach the same member.
        /// </summary>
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
        /// The read and both writes of TagVariant share DispId 39 and form one COM property; let_
        /// passes the value, while set_ passes it by ref.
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
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-550)]
        virtual public extern void Refresh();
        
        /// <summary>
        /// Callers may omit the optional SoundFlags; because of PreserveSig, a failure reported by
        /// the control is not turned into an exception.
        /// </summary>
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
        /// PictureDisabled, PictureDn and Shape take stdole pictures as interface pointers, and
        /// they are write-only here because no getters are declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(28)]
        virtual public extern void let_PictureDisabled([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(27)]
        virtual public extern void let_PictureDn([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName()]
        [DispId(73)]
        virtual public extern void let_Shape([MarshalAs(UnmanagedType.Interface), In()] stdole.StdPicture pVal);
        
        /// <summary>
        /// DoClick is PreserveSig, so callers get no exception when the control reports a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-551)]
        virtual public extern void DoClick();
    }
}
