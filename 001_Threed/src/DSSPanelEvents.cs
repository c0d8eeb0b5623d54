/*
 * Declares the events a panel control raises, along with one managed delegate per event. The
 * control fires the interface methods through IDispatch by DispId, so each DispId must match what
 * the control raises; member order plays no part. Each delegate repeats its event's parameter list
 * exactly, including ref and marshaling attributes. A handler therefore receives the same
 * arguments and can write the ref ones back to the control.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport, Guid("2D950C7E-C30B-4D2B-AEB0-EE2ADFDBA941"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSPanelEvents
    {
        /// <summary>
        /// -601, -607, -600, -605 and -606 are the standard OLE DispIds for DblClick, MouseUp,
        /// Click, MouseDown and MouseMove.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-601)]
        void DblClick();
        /// <summary>
        /// X and Y are aliased to the OLE pixel coordinate types as int, unlike the float
        /// coordinates of the OLE drag events below.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-607)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-600)]
        void Click();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        /// <summary>
        /// MarqueeCycleBegin and MarqueeCycleEnd carry no arguments; only their DispIds, 45 and 64,
        /// link them to what the control fires.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(45)]
        void MarqueeCycleBegin();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(64)]
        void MarqueeCycleEnd();
        /// <summary>
        /// MouseEnter and MouseExit use the same four-argument shape as MouseUp, MouseDown and
        /// MouseMove, so one handler signature fits all five.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(49)]
        void MouseEnter(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        void MouseExit(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        /// <summary>
        /// The OLE drag events take ref parameters marshaled in and out. Values a handler assigns,
        /// such as the data object, the effects or the cursor choice, are copied back to the
        /// control after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60e)]
        void OLEStartDrag([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int AllowedEffects);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60f)]
        void OLEGiveFeedback([In, Out] ref int Effect, [In, Out] ref bool DefaultCursors);
        /// <summary>
        /// 0x610 is the same DispId that DSSPanel gives OLEDrag; the two do not clash because one
        /// is an event here and the other a method on a different interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x610)]
        void OLESetData([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref short DataFormat);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x611)]
        void OLECompleteDrag([In, Out] ref int Effect);
        /// <summary>
        /// OLEDragOver takes a State value that OLEDragDrop lacks; otherwise the two share a
        /// parameter list, with X and Y as float rather than pixel integers.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x612)]
        void OLEDragOver([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y, [In, Out] ref short State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x613)]
        void OLEDragDrop([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);
        /// <summary>
        /// 0x3e is 62, the DispId under which the control fires Resize.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3e)]
        void Resize();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-606)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        /// <summary>
        /// PictureFrameChanged, like Resize, passes no arguments, so its handler learns only that
        /// the event happened.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(75)]
        void PictureFrameChanged();
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of any type library exported from this assembly,
    /// so they serve managed handlers only.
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

    /// <summary>
    /// A handler must assign through the ref parameter for a change to reach the control; changing
    /// a local copy has no effect.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLECompleteDragEventHandler([In, Out] ref int Effect);

    /// <summary>
    /// SSDataObject is passed by ref, so a handler may substitute a different object reference.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSPanelEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface), In, Out] ref SSDataObject Data, [In, Out] ref int Effect, [In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float X, [In, Out] ref float Y);

    /// <summary>
    /// Same parameters as the OLEDragOver event method, State included, so it binds to that event
    /// without adaptation.
    /// </summary>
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
