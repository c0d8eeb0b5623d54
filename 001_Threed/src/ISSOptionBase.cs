/*
 * Declares a COM dual interface, extending ISSBase, through which managed code reaches a control's
 * font, picture, tag, sound and drag members by dispatch ID.
 */
namespace Threed
{
	using System;
	using System.Runtime.InteropServices;

	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("6EEC6232-AE27-464F-9425-D74B63A090A7")]
	public interface ISSOptionBase : ISSBase
	{
		/// <summary>
		/// Negative IDs are standard OLE stock dispatch IDs: font, mouse icon, picture, refresh and
		/// about box.
		/// </summary>
		[DispId(-512)]
		void let_Font([In, MarshalAs(UnmanagedType.Interface)] stdole.StdFont pFont);

		[DispId(-522)]
		void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal);

		[DispId(-523)]
		void let_Picture([In, MarshalAs(UnmanagedType.Interface)] stdole.StdPicture pVal);

		[DispId(39)]
		void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)] object pVal);

		/// <summary>
		/// Shares ID 39 with let_TagVariant but passes the variant by reference.
		/// </summary>
		[DispId(39)]
		void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);

		/// <summary>
		/// With PreserveSig and a void return, a failing HRESULT raises no exception.
		/// </summary>
		[PreserveSig]
		[DispId(-550)]
		void Refresh();

		[PreserveSig]
		[DispId(30)]
		void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)] string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SoundFlags);

		[PreserveSig]
		[DispId(-552)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void AboutBox();

		[DispId(1552)]
		void OLEDrag();
	}
}
