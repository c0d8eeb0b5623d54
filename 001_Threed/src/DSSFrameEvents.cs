/*
 * Describes the frame control's outgoing event dispinterface and the delegate types that its
 * managed events use. The control raises an event by calling the method with the matching DispId
 * on a sink through IDispatch, so the DispIds, not the declaration order, tie each call to its
 * method. DSSFrameEvents_Event pairs this interface with its provider, and each delegate below
 * repeats the parameter list and marshalling attributes of the method it stands for.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [Guid("BBD1845F-D69E-4919-AE7F-B707F4776EFD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSFrameEvents
    {
        /// <summary>
        /// The negative DispIds here are the standard OLE stock-event identifiers (-600 Click, -601
        /// DblClick, -605 to -607 mouse down, move and up). InternalCall with
        /// MethodCodeType.Runtime means the method has no managed body and the interop runtime
        /// carries out the call.
        /// </summary>
        [DispId(-600)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Click();
        
        /// <summary>
        /// X and Y arrive as plain 32-bit ints; ComAliasName only records the stdole type names and
        /// does not change marshalling. Button and Shift are passed by value, so a handler's
        /// changes to them are not returned.
        /// </summary>
        [DispId(-605)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MouseDown(
            short Button, 
            short Shift, 
            [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
            [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        
        [DispId(-606)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MouseMove(
            short Button, 
            short Shift, 
            [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
            [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        
        [DispId(-607)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MouseUp(
            short Button, 
            short Shift, 
            [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
            [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        
        [DispId(-601)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DblClick();
        
        /// <summary>
        /// The positive DispIds 45, 64, 49, 50 and 75 recur in DSSOptionEvents for the same five
        /// events.
        /// </summary>
        [DispId(45)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarqueeCycleBegin();
        
        [DispId(64)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarqueeCycleEnd();
        
        [DispId(49)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MouseEnter(
            short Button, 
            short Shift, 
            [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
            [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        
        [DispId(50)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MouseExit(
            short Button, 
            short Shift, 
            [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
            [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        
        /// <summary>
        /// Data and AllowedEffects are in/out references, so a handler may replace the data object
        /// or change the allowed effects, and the new values are passed back to the control that
        /// raised the event.
        /// </summary>
        [DispId(1550)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEStartDrag(
            [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
            [In()] [Out()] ref int AllowedEffects);
        
        /// <summary>
        /// Both arguments are in/out as well: whatever a handler leaves in Effect and
        /// DefaultCursors is returned to the caller.
        /// </summary>
        [DispId(1551)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEGiveFeedback(
            [In()] [Out()] ref int Effect, 
            [In()] [Out()] ref bool DefaultCursors);
        
        /// <summary>
        /// DataFormat is a short, whereas every effect value in these events is an int.
        /// </summary>
        [DispId(1552)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLESetData(
            [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
            [In()] [Out()] ref short DataFormat);
        
        [DispId(1553)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLECompleteDrag([In()] [Out()] ref int Effect);
        
        /// <summary>
        /// Unlike in the mouse events, the drag coordinates are floats and all seven arguments,
        /// Button and Shift included, are by reference; State is the one argument that OLEDragDrop
        /// lacks.
        /// </summary>
        [DispId(1554)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEDragOver(
            [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
            [In()] [Out()] ref int Effect, 
            [In()] [Out()] ref short Button, 
            [In()] [Out()] ref short Shift, 
            [In()] [Out()] ref float X, 
            [In()] [Out()] ref float Y, 
            [In()] [Out()] ref short State);
        
        [DispId(1555)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEDragDrop(
            [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
            [In()] [Out()] ref int Effect, 
            [In()] [Out()] ref short Button, 
            [In()] [Out()] ref short Shift, 
            [In()] [Out()] ref float X, 
            [In()] [Out()] ref float Y);
        
        [DispId(75)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PictureFrameChanged();
    }
    
    /// <summary>
    /// ComVisible(false) keeps the delegates out of any exported type library; the parameterless
    /// ones serve Click, DblClick, the two marquee events and PictureFrameChanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSFrameEvents_ClickEventHandler();
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_DblClickEventHandler();
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MarqueeCycleBeginEventHandler();
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MarqueeCycleEndEventHandler();
    
    /// <summary>
    /// The five mouse delegates share one signature but are distinct types, so one method can
    /// handle all of them, yet a delegate instance of one type cannot be attached to another event.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MouseDownEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MouseMoveEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MouseUpEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MouseEnterEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_MouseExitEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    /// <summary>
    /// The OLE delegates keep their methods' In, Out and MarshalAs attributes, so the by-reference
    /// arguments keep the same direction and the data object stays marshalled as an interface
    /// pointer.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSFrameEvents_OLEStartDragEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref int AllowedEffects);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_OLEGiveFeedbackEventHandler(
        [In()] [Out()] ref int Effect, 
        [In()] [Out()] ref bool DefaultCursors);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_OLESetDataEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref short DataFormat);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_OLECompleteDragEventHandler([In()] [Out()] ref int Effect);
    
    /// <summary>
    /// OLEDragDrop's delegate below takes the same first six arguments without State.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSFrameEvents_OLEDragOverEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref int Effect, 
        [In()] [Out()] ref short Button, 
        [In()] [Out()] ref short Shift, 
        [In()] [Out()] ref float X, 
        [In()] [Out()] ref float Y, 
        [In()] [Out()] ref short State);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_OLEDragDropEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref int Effect, 
        [In()] [Out()] ref short Button, 
        [In()] [Out()] ref short Shift, 
        [In()] [Out()] ref float X, 
        [In()] [Out()] ref float Y);
    
    [ComVisible(false)]
    public delegate void DSSFrameEvents_PictureFrameChangedEventHandler();
}
