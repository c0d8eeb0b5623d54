/*
 * Declares the COM dispatch event interface for a check control and one .NET delegate per event.
 * Each interface member is called through IDispatch::Invoke by its DispId, so the DispId is what
 * matters when the control raises an event, not the member name or its position. The delegates
 * copy each member's parameter list exactly, including the ref and In/Out marshaling. That lets a
 * handler written against a delegate receive, and change, the same values the control passes.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// ComImport means this interface is not implemented in managed code; its GUID is the identity
    /// COM uses to find it. InterfaceIsIDispatch makes it a pure dispinterface. The FHidden flag
    /// keeps it out of normal type-library browsing.
    /// </summary>
    [ComImport()]
    [Guid("873640AA-C103-46D5-B6C6-4E95D912E320")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSCheckEvents
    {
        /// <summary>
        /// Negative DispIds are the standard OLE stock event ids, so the mouse and key events here
        /// use the same ids as any other control's stock events. The X and Y aliases mark the
        /// coordinates as pixels.
        /// </summary>
        [DispId(-605)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(-606)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(-607)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        /// <summary>
        /// Marquee cycle events take no arguments, and their ids are control-specific. Changing the
        /// number would stop a sink from receiving the event.
        /// </summary>
        [DispId(45)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MarqueeCycleBegin();
        [DispId(64)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MarqueeCycleEnd();
        /// <summary>
        /// Enter and exit share the mouse-event parameter list but use custom ids, 49 and 50, not
        /// stock ones.
        /// </summary>
        [DispId(49)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseEnter(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(50)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MouseExit(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        /// <summary>
        /// OLE drag parameters are passed by reference with both In and Out. A handler can replace
        /// the data object or narrow AllowedEffects, and the control reads the new values back
        /// after the call returns.
        /// </summary>
        [DispId(1550)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEStartDrag([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref int AllowedEffects);
        /// <summary>
        /// Writing back Effect or DefaultCursors here changes the feedback the control shows during
        /// the drag.
        /// </summary>
        [DispId(1551)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEGiveFeedback([In][Out] ref int Effect, [In][Out] ref bool DefaultCursors);
        [DispId(1552)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLESetData([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref short DataFormat);
        [DispId(1553)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLECompleteDrag([In][Out] ref int Effect);
        /// <summary>
        /// All seven arguments are ref, so every one, coordinates included, may be changed by the
        /// handler and returned to the caller.
        /// </summary>
        [DispId(1554)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDragOver([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref int Effect, [In][Out] ref short Button, [In][Out] ref short Shift, [In][Out] ref float X, [In][Out] ref float Y, [In][Out] ref short State);
        [DispId(1555)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OLEDragDrop([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref int Effect, [In][Out] ref short Button, [In][Out] ref short Shift, [In][Out] ref float X, [In][Out] ref float Y);
        /// <summary>
        /// Click passes its value by reference, so a handler can overwrite it and the control sees
        /// the new value.
        /// </summary>
        [DispId(22)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Click(ref short Value);
        [DispId(-602)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KeyDown(short KeyCode, short Shift);
        /// <summary>
        /// KeyPress takes its key code by reference, unlike KeyDown and KeyUp. A handler can change
        /// the character, for example by setting it to 0, before the control uses it.
        /// </summary>
        [DispId(-603)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KeyPress(ref short KeyAscii);
        [DispId(-604)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KeyUp(short KeyCode, short Shift);
        [DispId(75)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PictureFrameChanged();
    }

    /// <summary>
    /// Each event delegate is marked ComVisible(false), so it exists only for managed handlers and
    /// is never exported to COM. Its signature must keep matching the interface member of the same
    /// name.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCheckEvents_PictureFrameChangedEventHandler();

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_ClickEventHandler(ref short Value);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_OLEGiveFeedbackEventHandler([In][Out] ref int Effect, [In][Out] ref bool DefaultCursors);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MouseExitEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_OLEStartDragEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref int AllowedEffects);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    /// <summary>
    /// Same parameters as OLEDragOver minus State, and in the same order, since the delegate has to
    /// line up with the DispId 1555 member.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCheckEvents_OLEDragDropEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref int Effect, [In][Out] ref short Button, [In][Out] ref short Shift, [In][Out] ref float X, [In][Out] ref float Y);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MouseEnterEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_OLESetDataEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref short DataFormat);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_OLECompleteDragEventHandler([In][Out] ref int Effect);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_OLEDragOverEventHandler([In][Out][MarshalAs(UnmanagedType.Interface)] ref Threed.SSDataObject Data, [In][Out] ref int Effect, [In][Out] ref short Button, [In][Out] ref short Shift, [In][Out] ref float X, [In][Out] ref float Y, [In][Out] ref short State);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MarqueeCycleBeginEventHandler();

    [ComVisible(false)]
    public delegate void DSSCheckEvents_KeyUpEventHandler(short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_KeyDownEventHandler(short KeyCode, short Shift);

    /// <summary>
    /// The ref here has to stay in step with KeyPress on the interface, or handler changes to the
    /// key code would not reach the control.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCheckEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void DSSCheckEvents_MarqueeCycleEndEventHandler();
}
