/*
 * Defines the option control's outgoing event dispinterface and the delegates that its managed
 * events use. Beyond the frame's events it has KeyDown, KeyPress and KeyUp, and its Click and
 * DblClick take a ref short Value. The remaining methods share the frame's signatures and DispIds.
 * The methods are listed in a different order from DSSOptionEvents_Event and from the delegates,
 * which does no harm because calls bind by DispId.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport, Guid("C17E4D20-495C-4A51-BB6A-D74D15C664EB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSOptionEvents
    {
        /// <summary>
        /// Here PreserveSig is set through MethodImplOptions rather than as a separate attribute,
        /// with the same effect; -604 is the stock KeyUp DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-604)]
        void KeyUp(short KeyCode, short Shift);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-607)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-606)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        /// <summary>
        /// KeyAscii is passed by reference, so a handler can overwrite it and the new value goes
        /// back to the control; -603 is the stock KeyPress DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-603)]
        void KeyPress(ref short KeyAscii);
        /// <summary>
        /// KeyDown and KeyUp pass KeyCode and Shift by value, so a handler's changes to them are
        /// not returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-602)]
        void KeyDown(short KeyCode, short Shift);
        /// <summary>
        /// Click and DblClick use the control's own DispIds 22 and 23 instead of the stock -600 and
        /// -601 that the frame's events use, and pass Value by reference.
        /// </summary>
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
        /// <summary>
        /// The hex DispIds 0x60e to 0x613 are 1550 to 1555, the same numbers that the frame's six
        /// OLE events use in decimal.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60e)]
        void OLEStartDrag([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60f)]
        void OLEGiveFeedback([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x610)]
        void OLESetData([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x611)]
        void OLECompleteDrag([In, Out] ref int Effect);
        /// <summary>
        /// As in the frame, every drag-over argument is passed by reference, and the coordinates
        /// are floats rather than the pixel ints of the mouse events.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x612)]
        void OLEDragOver([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x613)]
        void OLEDragDrop([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);
        /// <summary>
        /// PictureFrameChanged keeps DispId 75, as in the frame interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(75)]
        void PictureFrameChanged();
    }

    /// <summary>
    /// The delegates are listed alphabetically rather than in interface order; each keeps its
    /// method's parameters, by-reference directions and marshalling attributes, and
    /// ComVisible(false) keeps them out of exported type libraries.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_ClickEventHandler(ref short Value);

    /// <summary>
    /// DblClick's delegate matches Click's, ref short Value included, but as a separate type it
    /// cannot be swapped for it.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_DblClickEventHandler(ref short Value);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_KeyDownEventHandler(short KeyCode, short Shift);

    /// <summary>
    /// KeyPress keeps its ref, so a handler's change to KeyAscii reaches the caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_KeyUpEventHandler(short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MarqueeCycleBeginEventHandler();

    [ComVisible(false)]
    public delegate void DSSOptionEvents_MarqueeCycleEndEventHandler();

    /// <summary>
    /// The five mouse delegates share one signature with int pixel coordinates, as in the frame's.
    /// </summary>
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
    /// OLECompleteDrag's delegate has Effect, passed by reference, as its only argument.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLECompleteDragEventHandler([In, Out] ref int Effect);

    /// <summary>
    /// OLEDragDrop's delegate is OLEDragOver's without the trailing ref short State.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEDragOverEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEGiveFeedbackEventHandler([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLESetDataEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);

    /// <summary>
    /// OLEStartDrag's delegate lets a handler replace Data and change AllowedEffects, and both are
    /// returned to the caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSOptionEvents_OLEStartDragEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);

    [ComVisible(false)]
    public delegate void DSSOptionEvents_PictureFrameChangedEventHandler();
}
