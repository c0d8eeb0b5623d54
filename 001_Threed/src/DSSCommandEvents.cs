/*
 * Declares the event side of a COM control that raises command-button style events: key, mouse,
 * marquee, picture-frame and OLE drag-and-drop notifications. The interface describes the outgoing
 * dispatch interface, so a managed sink that implements it receives each event as an
 * IDispatch::Invoke call, matched by DispId. The delegates after it mirror each interface method's
 * parameters one for one, so a handler of the matching delegate type can take each event. Several
 * events pass arguments by reference, so values a sink writes back return to the raising object.
 */
namespace Threed
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with the Guid binds this type to the existing COM interface with that IID, so the
    /// GUID must stay exactly as written. InterfaceIsIDispatch means calls are routed by DispId
    /// rather than by vtable slot, so reordering members is harmless but changing any DispId breaks
    /// event delivery.
    /// </summary>
    [ComImport()]
    [Guid("599F5ACE-C8C6-4FA8-AF9A-41627DB5B29D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface DSSCommandEvents
    {
        /// <summary>
        /// PreserveSig with a void return means no HRESULT is turned into an exception, and
        /// InternalCall with MethodCodeType.Runtime leaves the body to the runtime's COM interop
        /// layer. The same three attributes repeat on every member below.
        /// </summary>
        [DispId(22)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Click();
        
        /// <summary>
        /// The key and mouse events from -602 to -607 use the standard negative stock-event
        /// dispatch IDs, while the control-specific events use positive IDs.
        /// </summary>
        [DispId(-602)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void KeyDown(short KeyCode, short Shift);
        
        /// <summary>
        /// KeyAscii is by reference, so a value the sink assigns is copied back to the raising
        /// control when the call returns.
        /// </summary>
        [DispId(-603)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void KeyPress(ref short KeyAscii);
        
        [DispId(-604)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void KeyUp(short KeyCode, short Shift);
        
        /// <summary>
        /// ComAliasName only records in metadata that X and Y are OLE pixel coordinates; they still
        /// marshal as plain 32-bit integers.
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
        
        /// <summary>
        /// MarqueeCycleBegin and MarqueeCycleEnd carry no arguments, so a sink learns only that the
        /// point was reached.
        /// </summary>
        [DispId(45)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarqueeCycleBegin();
        
        [DispId(64)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarqueeCycleEnd();
        
        /// <summary>
        /// MouseEnter and MouseExit use the same four-argument shape as the stock mouse events, but
        /// with control-specific DispIds 49 and 50.
        /// </summary>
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
        /// The OLE events from 1550 to 1555 mark every parameter In and Out by reference, including
        /// the SSDataObject interface pointer, so a sink may replace the data object or change the
        /// effect values in place.
        /// </summary>
        [DispId(1550)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEStartDrag(
            [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
            [In()] [Out()] ref int AllowedEffects);
        
        /// <summary>
        /// DefaultCursors is marshaled as the default bool for a COM dispatch argument; a sink
        /// writes through it to report its cursor choice back.
        /// </summary>
        [DispId(1551)]
        [PreserveSig]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OLEGiveFeedback(
            [In()] [Out()] ref int Effect, 
            [In()] [Out()] ref bool DefaultCursors);
        
        /// <summary>
        /// DataFormat is a short passed both ways, so the sink sees the requested format and can
        /// change it.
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
        /// Unlike the mouse events, the drag-over coordinates are single-precision floats, so pixel
        /// ints from MouseMove cannot be passed here without conversion.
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
        
        /// <summary>
        /// OLEDragDrop has the same parameters as OLEDragOver without the trailing State argument.
        /// </summary>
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
    /// ComVisible(false) keeps these delegates out of any type library generated from this
    /// assembly; they exist only for managed handlers.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCommandEvents_ClickEventHandler();
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_KeyDownEventHandler(short KeyCode, short Shift);
    
    /// <summary>
    /// The ref parameter here must stay ref to match KeyPress, or a handler's change to KeyAscii
    /// would not reach the interface call.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCommandEvents_KeyPressEventHandler(ref short KeyAscii);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_KeyUpEventHandler(short KeyCode, short Shift);
    
    /// <summary>
    /// The mouse delegates keep the ComAliasName attributes so their signatures match the interface
    /// methods exactly.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MouseDownEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MouseMoveEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MouseUpEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MarqueeCycleBeginEventHandler();
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MarqueeCycleEndEventHandler();
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MouseEnterEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_MouseExitEventHandler(
        short Button, 
        short Shift, 
        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, 
        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    
    /// <summary>
    /// The OLE delegates copy the In, Out and MarshalAs attributes from their interface methods,
    /// keeping parameter order and by-reference passing the same.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCommandEvents_OLEStartDragEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref int AllowedEffects);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_OLEGiveFeedbackEventHandler(
        [In()] [Out()] ref int Effect, 
        [In()] [Out()] ref bool DefaultCursors);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_OLESetDataEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref short DataFormat);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_OLECompleteDragEventHandler([In()] [Out()] ref int Effect);
    
    /// <summary>
    /// This delegate has seven parameters, one more than the drag-drop delegate below, because of
    /// the final State argument.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCommandEvents_OLEDragOverEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref int Effect, 
        [In()] [Out()] ref short Button, 
        [In()] [Out()] ref short Shift, 
        [In()] [Out()] ref float X, 
        [In()] [Out()] ref float Y, 
        [In()] [Out()] ref short State);
    
    [ComVisible(false)]
    public delegate void DSSCommandEvents_OLEDragDropEventHandler(
        [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref SSDataObject Data, 
        [In()] [Out()] ref int Effect, 
        [In()] [Out()] ref short Button, 
        [In()] [Out()] ref short Shift, 
        [In()] [Out()] ref float X, 
        [In()] [Out()] ref float Y);
    
    /// <summary>
    /// The last delegate matches PictureFrameChanged, closing the one-to-one set of eighteen
    /// delegates for the eighteen interface methods.
    /// </summary>
    [ComVisible(false)]
    public delegate void DSSCommandEvents_PictureFrameChangedEventHandler();
}
