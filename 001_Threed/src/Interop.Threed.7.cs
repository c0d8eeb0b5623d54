namespace Threed
{
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using stdole;

	/// <summary>
	/// Dispatch-only source interface (InterfaceType 2 is InterfaceIsIDispatch): the control raises
	/// these events through IDispatch::Invoke by DispId, so the DispIds, not the method order or
	/// names, must match the control's type library.
	/// </summary>
	[ComImport, Guid("2352728B-0165-4480-B226-50893184B4D9"), TypeLibType(4112), InterfaceType((short) 2)]
	public interface DSSRibbonEvents
	{
		/// <summary>
		/// Value is passed by reference, so a handler can change it and the control reads the new
		/// value back after the event returns.
		/// </summary>
		[DispId(22)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Click(ref short Value);
		/// <summary>
		/// Negative DispIds are the standard OLE stock-event ids for MouseDown, MouseMove and
		/// MouseUp, so hosts that bind stock events by id receive them without custom mapping.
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
		[DispId(45)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MarqueeCycleBegin();
		[DispId(64)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MarqueeCycleEnd();
		[DispId(49)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseEnter(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		[DispId(50)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MouseExit(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
		/// <summary>
		/// All OLE drag parameters are in/out refs: a handler may replace Data or narrow
		/// AllowedEffects, and the control reads them back when the call returns.
		/// </summary>
		[DispId(1550)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEStartDrag([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int AllowedEffects);
		[DispId(1551)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEGiveFeedback([In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.VariantBool)] ref bool DefaultCursors);
		[DispId(1552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLESetData([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I2)] ref short DataFormat);
		[DispId(1553)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLECompleteDrag([In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect);
		[DispId(1554)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEDragOver([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y, [In, Out, MarshalAs(UnmanagedType.I2)] ref short State);
		[DispId(1555)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEDragDrop([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y);
		[DispId(75)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void PictureFrameChanged();
	}

	/// <summary>
	/// Marked ComVisible(false) so this managed delegate is not exported back to COM. Its signature
	/// must stay identical to the matching event method, including ref and MarshalAs, or the event
	/// sink adapter cannot bind it.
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
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_OLEDragDropEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, [In, Out, MarshalAs(UnmanagedType.I4)] ref int Effect, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Button, [In, Out, MarshalAs(UnmanagedType.I2)] ref short Shift, [In, Out, MarshalAs(UnmanagedType.R4)] ref float X, [In, Out, MarshalAs(UnmanagedType.R4)] ref float Y);
	[ComVisible(false)]
	public delegate void DSSRibbonEvents_PictureFrameChangedEventHandler();

	/// <summary>
	/// TypeLibType 4176 marks the interface dual, nonextensible and dispatchable, so both early
	/// vtable calls and late IDispatch calls reach the same methods.
	/// </summary>
	[ComImport, Guid("FF9B55E3-F8E4-423B-AAFF-0803ABDE8AB3"), TypeLibType(4176)]
	public interface ISSBase
	{
		/// <summary>
		/// DispId -512 is the stock Font property; the control takes the StdFont by interface, so
		/// it is not copied here.
		/// </summary>
		[DispId(-512)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_Font([In, MarshalAs(UnmanagedType.Interface)] StdFont pFont);
		[DispId(-522)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		[DispId(-523)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_Picture([In, MarshalAs(UnmanagedType.Interface)] StdPicture pVal);
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void let_TagVariant([In, MarshalAs(UnmanagedType.Struct)] object pVal);
		/// <summary>
		/// Shares DispId 39 with let_TagVariant: both write the same property, this one as a
		/// by-reference put and the other as a by-value put, so the caller picks the assignment
		/// form the control expects.
		/// </summary>
		[DispId(39)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void set_TagVariant([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
		/// <summary>
		/// PreserveSig here keeps the raw signature with no HRESULT-to-exception translation,
		/// unlike the property setters above, which throw on a failing HRESULT.
		/// </summary>
		[DispId(-550)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Refresh();
		/// <summary>
		/// SoundFlags is optional and passed as a VARIANT; leaving it out sends a missing-parameter
		/// VARIANT rather than null.
		/// </summary>
		[DispId(30)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void PlaySoundFile([In, MarshalAs(UnmanagedType.BStr)] string Sound, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SoundFlags);
		/// <summary>
		/// TypeLibFunc 0x40 hides AboutBox from object browsers, but the method is still callable.
		/// </summary>
		[DispId(-552)]
		[TypeLibFunc(0x40)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void AboutBox();
		[DispId(1552)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void OLEDrag();
	}
	/// <summary>
	/// Redeclares every ISSBase member with "new" and the same DispIds because COM interop does not
	/// inherit vtable slots from a managed base interface; removing or reordering these shifts
	/// every later slot and calls the wrong control method.
	/// </summary>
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
		/// The getter is declared only here, not on ISSBase, so reading the tag needs a cast to
		/// ISSButtonBase; it returns whatever VARIANT the control holds, boxed as object.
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
		[DispId(-552)]
		[TypeLibFunc(0x40)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void AboutBox();
		[DispId(1552)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		new void OLEDrag();
		/// <summary>
		/// The picture setters take StdPicture by interface; each is a property put, so passing
		/// null hands the control a null picture pointer, and what that does is up to the control.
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
