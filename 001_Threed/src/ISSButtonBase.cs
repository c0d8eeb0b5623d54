/*
 * Extends the base interface for button-style controls. Every base member is declared again and
 * marked new, because a COM interop interface that inherits another must repeat the inherited
 * methods in slot order for its vtable to line up. It then inserts get_TagVariant ahead of the two
 * puts and appends three picture setters. Its slot sequence therefore departs from the base one
 * right after let_Picture.
 */
namespace Threed
{
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using stdole;

	[ComImport, Guid("52CDD19E-B5BA-4342-B950-5AAC5AA0F641"), TypeLibType(4176), DefaultMember("_Value")]
	public interface ISSButtonBase : ISSBase
	{
		[DispId(-512)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void let_Font([In, MarshalAs(UnmanagedType.Interface)] StdFont pFont);
		[DispId(-522)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		[DispId(-523)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void let_Picture([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		/// <summary>
		/// get_TagVariant, let_TagVariant and set_TagVariant all share DispId 39; late-bound
		/// callers reach them by that one property ID and tell the read from the two writes by
		/// invoke kind.
		/// </summary>
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_TagVariant();
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)] object pVal);
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
		[DispId(-550)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void Refresh();
		[DispId(30)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)] string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SoundFlags);
		/// <summary>
		/// TypeLibFunc 0x40 is TypeLibFuncFlags.FHidden, which ISSCommand spells out by name.
		/// </summary>
		[DispId(-552)]
		[TypeLibFunc(0x40)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void AboutBox();
		[DispId(1552)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void OLEDrag();
		/// <summary>
		/// These picture setters, like let_Picture, pass a StdPicture as a COM interface pointer.
		/// </summary>
		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_PictureDisabled([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_PictureDn([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		[DispId(73)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_Shape([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
	}
}
