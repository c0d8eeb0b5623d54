/*
 * Receives a control's events through the DSSCheckEvents interface and hands each one to a
 * delegate held in a public field named after that event. Code in the same assembly creates the
 * sink, because its constructor is internal, and then stores handlers in the fields it needs.
 * Every interface method checks its own field and, when a handler is present, calls it with the
 * same arguments. Arguments passed by reference go straight through, so any change a handler makes
 * reaches the caller. Events whose field is null are dropped with no effect.
 */
namespace Threed {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FHidden keeps the class from being shown in the type library, and ClassInterfaceType.None
    /// stops a class interface from being generated, so COM clients reach the object only through
    /// DSSCheckEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DSSCheckEvents_SinkHelper : DSSCheckEvents {
        
        /// <summary>
        /// Each delegate field is public and starts null. Assigning or combining delegates here is
        /// how handlers are attached, and a null field silences that event.
        /// </summary>
        public DSSCheckEvents_ClickEventHandler m_ClickDelegate;
        
        public DSSCheckEvents_KeyDownEventHandler m_KeyDownDelegate;
        
        public DSSCheckEvents_KeyPressEventHandler m_KeyPressDelegate;
        
        public DSSCheckEvents_KeyUpEventHandler m_KeyUpDelegate;
        
        public DSSCheckEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        public DSSCheckEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        public DSSCheckEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        public DSSCheckEvents_MarqueeCycleBeginEventHandler m_MarqueeCycleBeginDelegate;
        
        public DSSCheckEvents_MarqueeCycleEndEventHandler m_MarqueeCycleEndDelegate;
        
        public DSSCheckEvents_MouseEnterEventHandler m_MouseEnterDelegate;
        
        public DSSCheckEvents_MouseExitEventHandler m_MouseExitDelegate;
        
        public DSSCheckEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;
        
        public DSSCheckEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        
        public DSSCheckEvents_OLESetDataEventHandler m_OLESetDataDelegate;
        
        public DSSCheckEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        
        public DSSCheckEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        
        public DSSCheckEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;
        
        public DSSCheckEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// Value is by reference, so a handler may overwrite it before the caller reads it back.
        /// With no handler, it returns unchanged.
        /// </summary>
        public void Click(ref short Value) {
            if ((this.m_ClickDelegate != null)) {
                this.m_ClickDelegate(ref Value);
            }
        }
        
        /// <summary>
        /// KeyDown and KeyUp take plain values, so a handler cannot change what the caller sees.
        /// </summary>
        public void KeyDown(short KeyCode, short Shift) {
            if ((this.m_KeyDownDelegate != null)) {
                this.m_KeyDownDelegate(KeyCode, Shift);
            }
        }
        
        /// <summary>
        /// If the field holds several combined handlers, each runs in order and sees KeyAscii as
        /// the one before left it, so the last handler to write it decides the result.
        /// </summary>
        public void KeyPress(ref short KeyAscii) {
            if ((this.m_KeyPressDelegate != null)) {
                this.m_KeyPressDelegate(ref KeyAscii);
            }
        }
        
        public void KeyUp(short KeyCode, short Shift) {
            if ((this.m_KeyUpDelegate != null)) {
                this.m_KeyUpDelegate(KeyCode, Shift);
            }
        }
        
        /// <summary>
        /// The mouse events pass Button, Shift and coordinates by value; X and Y are integers here,
        /// unlike the float coordinates of the drag events below.
        /// </summary>
        public void MouseDown(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(Button, Shift, X, Y);
            }
        }
        
        public void MouseMove(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(Button, Shift, X, Y);
            }
        }
        
        public void MouseUp(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(Button, Shift, X, Y);
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing, so the call only signals the event to the
        /// handler.
        /// </summary>
        public void MarqueeCycleBegin() {
            if ((this.m_MarqueeCycleBeginDelegate != null)) {
                this.m_MarqueeCycleBeginDelegate();
            }
        }
        
        public void MarqueeCycleEnd() {
            if ((this.m_MarqueeCycleEndDelegate != null)) {
                this.m_MarqueeCycleEndDelegate();
            }
        }
        
        public void MouseEnter(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseEnterDelegate != null)) {
                this.m_MouseEnterDelegate(Button, Shift, X, Y);
            }
        }
        
        public void MouseExit(short Button, short Shift, int X, int Y) {
            if ((this.m_MouseExitDelegate != null)) {
                this.m_MouseExitDelegate(Button, Shift, X, Y);
            }
        }
        
        /// <summary>
        /// Both arguments are by reference: the handler may replace the data object and change the
        /// value in AllowedEffects, and the control sees the results after the call.
        /// </summary>
        public void OLEStartDrag(ref Threed.SSDataObject Data, ref int AllowedEffects) {
            if ((this.m_OLEStartDragDelegate != null)) {
                this.m_OLEStartDragDelegate(ref Data, ref AllowedEffects);
            }
        }
        
        /// <summary>
        /// Effect and DefaultCursors come back to the caller after the handler runs, so a handler
        /// that leaves them untouched keeps the values the caller passed in.
        /// </summary>
        public void OLEGiveFeedback(ref int Effect, ref bool DefaultCursors) {
            if ((this.m_OLEGiveFeedbackDelegate != null)) {
                this.m_OLEGiveFeedbackDelegate(ref Effect, ref DefaultCursors);
            }
        }
        
        /// <summary>
        /// Data and DataFormat are both by reference, so a handler may swap the data object or
        /// change the format value that the caller reads afterwards.
        /// </summary>
        public void OLESetData(ref Threed.SSDataObject Data, ref short DataFormat) {
            if ((this.m_OLESetDataDelegate != null)) {
                this.m_OLESetDataDelegate(ref Data, ref DataFormat);
            }
        }
        
        /// <summary>
        /// Effect is by reference like the other drag arguments; with no handler, the caller gets
        /// back exactly what it sent.
        /// </summary>
        public void OLECompleteDrag(ref int Effect) {
            if ((this.m_OLECompleteDragDelegate != null)) {
                this.m_OLECompleteDragDelegate(ref Effect);
            }
        }
        
        /// <summary>
        /// All seven arguments are by reference, including the coordinates and State, so a handler
        /// can alter any of them and the caller reads them back after the call.
        /// </summary>
        public void OLEDragOver(ref Threed.SSDataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y, ref short State) {
            if ((this.m_OLEDragOverDelegate != null)) {
                this.m_OLEDragOverDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y, ref State);
            }
        }
        
        /// <summary>
        /// Works like OLEDragOver with the same six by-reference arguments, but it has no State
        /// argument.
        /// </summary>
        public void OLEDragDrop(ref Threed.SSDataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y) {
            if ((this.m_OLEDragDropDelegate != null)) {
                this.m_OLEDragDropDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y);
            }
        }
        
        public void PictureFrameChanged() {
            if ((this.m_PictureFrameChangedDelegate != null)) {
                this.m_PictureFrameChangedDelegate();
            }
        }
        
        /// <summary>
        /// Only code in this assembly can create a sink. The explicit assignments match the default
        /// field values and leave every event without a handler until its field is set.
        /// </summary>
        internal DSSCheckEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ClickDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_KeyPressDelegate = null;
            this.m_KeyUpDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_MarqueeCycleBeginDelegate = null;
            this.m_MarqueeCycleEndDelegate = null;
            this.m_MouseEnterDelegate = null;
            this.m_MouseExitDelegate = null;
            this.m_OLEStartDragDelegate = null;
            this.m_OLEGiveFeedbackDelegate = null;
            this.m_OLESetDataDelegate = null;
            this.m_OLECompleteDragDelegate = null;
            this.m_OLEDragOverDelegate = null;
            this.m_OLEDragDropDelegate = null;
            this.m_PictureFrameChangedDelegate = null;
        }
    }
}
