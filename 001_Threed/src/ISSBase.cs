/*
 * Declares the shared base COM interface of the control family as a dual interface. TypeLibType
 * 4176 is 0x1050, which is FHidden (0x10) plus FDual (0x40) plus FDispatchable (0x1000). With no
 * InterfaceType attribute, the runtime calls it through the vtable. Slots follow declaration
 * order, so reordering or removing a member shifts every later call onto the wrong native
 * function.
 */
namespace Threed
{
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using stdole;

	[ComImport, Guid("FF9B55E3-F8E4-423B-AAFF-0803ABDE8AB3"), TypeLibType(4176)]
	public interface ISSBase
	{
		[DispId(-512)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_Font([In, MarshalAs(UnmanagedType.Interface)] StdFont pFont);
		[DispId(-522)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		[DispId(-523)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_Picture([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		/// <summary>
		/// let_TagVariant and set_TagVariant share DispId 39 but occupy separate slots; one takes
		/// the VARIANT by value, the other by ref.
		/// </summary>
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)] object pVal);
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
		/// <summary>
		/// With PreserveSig on a void method, a failing result from the native call is discarded
		/// instead of being thrown as a COMException.
		/// </summary>
		[DispId(-550)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Refresh();
		[DispId(30)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)] string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SoundFlags);
		[DispId(-552)]
		[TypeLibFunc(0x40)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void AboutBox();
		[DispId(1552)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEDrag();
	}
}
