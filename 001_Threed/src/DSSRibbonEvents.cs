/*
 * Declares the event contract of a COM control and the managed delegates that mirror it. The
 * interface is dispatch-only, so the COM side raises each event by calling IDispatch with the
 * DispId on the matching method rather than through a vtable slot. Each interface method has
 * exactly one delegate below with the same name suffix and parameter list, so a sink that receives
 * a call can forward it unchanged to managed subscribers. Parameters passed by ref are two-way: a
 * subscriber's changes flow back to the control that raised the event.
 */
namespace Threed
{
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using stdole;

	/// <summary>
	/// The Guid must match the event interface's identity in the control's type library, or event
	/// connections will not bind. InterfaceType 2 is the dispatch-only form, so method order here
	/// does not matter but every DispId must match the type library.
	/// </summary>
	[ComImport, Guid("2352728B-0165-4480-B226-50893184B4D9"), TypeLibType(4112), InterfaceType((short) 2)]
	public interface DSSRibbonEvents
	{
		/// <summary>
		/// Value is passed by ref, so a handler may change it and the new value is returned to the
		/// control after the call.
		/// </summary>
		[DispId(22)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Click(ref short Value);
		/// <summary>
		/// These negative DispIds are the standard OLE dispatch IDs for mouse down, move and up.
		/// Other controls use the same IDs for these stock events. Button and Shift are passed as
		/// short values and are not decoded here.
		/// </summary>
		[DispId(-605)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		[DispId(-606)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		[DispId(-607)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		/// <summary>
		/// Paired with MarqueeCycleEnd below. The two share no parameters, so a subscriber that
		/// needs to track the cycle must hold its own state between the two calls.
		/// </summary>
		[DispId(45)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MarqueeCycleBegin();
		[DispId(64)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MarqueeCycleEnd();
		/// <summary>
		/// MouseEnter and MouseExit keep the same four-argument shape as the stock mouse events but
		/// use control-specific DispIds rather than the negative standard ones.
		/// </summary>
		[DispId(49)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseEnter(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		[DispId(50)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseExit(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		/// <summary>
		/// Both arguments are in/out. A handler can replace the data object, and it can change
		/// AllowedEffects before the drag proceeds.
		/// </summary>
		[DispId(1550)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEStartDrag([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int AllowedEffects);
		/// <summary>
		/// DefaultCursors is marshaled as a VARIANT_BOOL, so true and false cross the boundary as
		/// that type's values, not as a 4-byte Win32 BOOL.
		/// </summary>
		[DispId(1551)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEGiveFeedback([In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool DefaultCursors);
		[DispId(1552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLESetData([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I2)] ref short DataFormat);
		[DispId(1553)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLECompleteDrag([In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect);
		/// <summary>
		/// Unlike the mouse events, X and Y here are single-precision floats (R4) with no pixel
		/// alias, so they cannot be assumed to share the mouse events' int pixel coordinates. State
		/// is an extra in/out short that only this drag event carries.
		/// </summary>
		[DispId(1554)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEDragOver([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y, [In, Out, MarshalAs(UnmanagedType.I2)] ref short State);
		/// <summary>
		/// Same parameters as OLEDragOver without State. Everything is by ref, so a handler can
		/// report back the chosen Effect.
		/// </summary>
		[DispId(1555)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEDragDrop([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y);
		[DispId(75)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void PictureFrameChanged();
	}

	/// <summary>
	/// ComVisible(false) keeps these delegates out of any type library exported from this assembly.
	/// They exist only for managed subscribers, and their signatures and marshaling attributes copy
	/// the interface methods so arguments can be forwarded without conversion.
	/// </summary>
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_ClickEventHandler(ref short Value);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MarqueeCycleBeginEventHandler();
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MarqueeCycleEndEventHandler();
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MouseEnterEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_MouseExitEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLEStartDragEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int AllowedEffects);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLEGiveFeedbackEventHandler([In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool DefaultCursors);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLESetDataEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I2)] ref short DataFormat);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLECompleteDragEventHandler([In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLEDragOverEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y, [In, Out, MarshalAs(UnmanagedType.I2)] ref short State);
	/// <summary>
	/// The ref and MarshalAs attributes must stay identical to OLEDragDrop in the interface. If
	/// they differ, a forwarding sink would need conversion code to pass the arguments on.
	/// </summary>
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLEDragDropEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y);
	/// <summary>
	/// The last delegate mirrors PictureFrameChanged. It takes no arguments, so subscribers must
	/// query the control for the current frame themselves.
	/// </summary>
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_PictureFrameChangedEventHandler();
}
