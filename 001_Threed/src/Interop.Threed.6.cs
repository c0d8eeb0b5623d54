namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Event source interface for the option button. The control raises these events through
    /// IDispatch::Invoke by DISPID alone, so the DispId values, not the method names or their
    /// order, are what must match the control's type library.
    /// </summary>
    [ComImport, Guid("C17E4D20-495C-4A51-BB6A-D74D15C664EB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSOptionEvents
    {
        /// <summary>
        /// Negative DISPIDs from -600 to -607 are the standard stock event identifiers; the control
        /// fires them with the usual stock argument lists, so their parameter types must stay short
        /// and int as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-604)]
        void KeyUp(short KeyCode, short Shift);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-607)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-606)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-603)]
        void KeyPress(ref short KeyAscii);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-602)]
        void KeyDown(short KeyCode, short Shift);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(22)]
        void Click(ref short Value);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(23)]
        void DblClick(ref short Value);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(45)]
        void MarqueeCycleBegin();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64)]
        void MarqueeCycleEnd();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(49)]
        void MouseEnter(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        void MouseExit(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60e)]
        void OLEStartDrag([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60f)]
        void OLEGiveFeedback([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x610)]
        void OLESetData([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x611)]
        void OLECompleteDrag([In, Out] ref int Effect);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x612)]
        void OLEDragOver([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x613)]
        void OLEDragDrop([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);
        /// <summary>
        /// DISPID 75 is shared with the panel's PictureFrameChanged event, so one sink method
        /// signature serves both controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(75)]
        void PictureFrameChanged();
    }

    /// <summary>
    /// Handler delegates mirror the event interface signatures one for one and are hidden from COM;
    /// any change to a sink method's parameters must be made to its delegate too, or the marshalled
    /// call will not match.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_ClickEventHandler(ref short Value);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_DblClickEventHandler(ref short Value);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_KeyDownEventHandler(short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_KeyUpEventHandler(short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MarqueeCycleBeginEventHandler();

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MarqueeCycleEndEventHandler();

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MouseEnterEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MouseExitEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    /// <summary>
    /// Effect is returned to the control, so the value a handler leaves here is what the drag
    /// source sees as the final outcome.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLECompleteDragEventHandler([In, Out] ref int Effect);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEDragOverEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEGiveFeedbackEventHandler([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLESetDataEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEStartDragEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_PictureFrameChangedEventHandler();

    /// <summary>
    /// DefaultMember names "_Caption", yet no member of that name is declared here, so late-bound
    /// default-property access goes through IDispatch by DISPID rather than through this
    /// interface's members.
    /// </summary>
    [ComImport, DefaultMember("_Caption"), Guid("4D7DBEEF-4266-4BAF-AD17-B127FDAA8A49"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSPanel
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(30)]
        void PlaySoundFile([In, MarshalAs(UnmanagedType.Struct)] object SoundFile);
        /// <summary>
        /// TypeLibFunc 0x40 marks the function hidden in the type library, so designers and object
        /// browsers do not list it, but it can still be called by DISPID -552.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-552), TypeLibFunc((short) 0x40)]
        void AboutBox();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-550)]
        void Refresh();
        /// <summary>
        /// Unlike its neighbours this declaration omits PreserveSig, so a failing HRESULT from the
        /// control is turned into a managed exception instead of being dropped; keeping or removing
        /// PreserveSig here changes how callers see errors.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x610)]
        void OLEDrag();
    }

    /// <summary>
    /// Panel event source. It shares most DISPIDs with the option button's events but differs in
    /// Click and DblClick, which use the stock IDs -600 and -601 with no arguments, and it adds
    /// Resize.
    /// </summary>
    [ComImport, Guid("2D950C7E-C30B-4D2B-AEB0-EE2ADFDBA941"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSPanelEvents
    {
        /// <summary>
        /// Stock DblClick event with no arguments, in contrast to the option button's DblClick,
        /// which takes a short by reference under DISPID 23.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-601)]
        void DblClick();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-607)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-600)]
        void Click();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(45)]
        void MarqueeCycleBegin();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64)]
        void MarqueeCycleEnd();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(49)]
        void MouseEnter(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        void MouseExit(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60e)]
        void OLEStartDrag([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60f)]
        void OLEGiveFeedback([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);
        /// <summary>
        /// DISPID 0x610 is used both for this OLESetData event and for the OLEDrag method on
        /// DSSPanel; they belong to different interfaces, so the shared number does not clash.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x610)]
        void OLESetData([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x611)]
        void OLECompleteDrag([In, Out] ref int Effect);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x612)]
        void OLEDragOver([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x613)]
        void OLEDragDrop([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);
        /// <summary>
        /// Resize is raised only by the panel; the option button's event interface declares no such
        /// member.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3e)]
        void Resize();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-606)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(75)]
        void PictureFrameChanged();
    }

    /// <summary>
    /// The panel's click handlers take no arguments, so they cannot be swapped with the option
    /// button's handlers, which pass Value by reference.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSPanelEvents_ClickEventHandler();

    [ComVisible(false)]
    public delegate void DSSPanelEvents_DblClickEventHandler();

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MarqueeCycleBeginEventHandler();

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MarqueeCycleEndEventHandler();

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MouseEnterEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MouseExitEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLECompleteDragEventHandler([In, Out] ref int Effect);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLEDragOverEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLEGiveFeedbackEventHandler([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLESetDataEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLEStartDragEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);

    [ComVisible(false)]
    public delegate void DSSPanelEvents_PictureFrameChangedEventHandler();

    [ComVisible(false)]
    public delegate void DSSPanelEvents_ResizeEventHandler();
}
