/*
 * Relays events from a COM event source to .NET delegates by implementing the DSSCommandEvents
 * interface. Each interface method checks one public delegate field and, if it is set, invokes it
 * with the same arguments; if the field is null, the event is dropped silently. Ref parameters are
 * forwarded as ref, so a handler's changes to them reach whoever called the sink method. The
 * constructor is internal and starts every delegate as null and the cookie as zero, so handlers
 * must be assigned to the fields before events arrive if they are to see them.
 */
namespace Threed {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// With ClassInterfaceType.None, no class interface is exposed to COM, so COM callers can reach
    /// this object only through the interfaces it implements, here DSSCommandEvents. FHidden marks
    /// the type as hidden in type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class DSSCommandEvents_SinkHelper : DSSCommandEvents {
        
        /// <summary>
        /// Each delegate field pairs with the event method of the same name. A null field means
        /// that event has no handler, and a combined delegate makes every target run in order.
        /// </summary>
        public DSSCommandEvents_ClickEventHandler m_ClickDelegate;
        
        public DSSCommandEvents_KeyDownEventHandler m_KeyDownDelegate;
        
        public DSSCommandEvents_KeyPressEventHandler m_KeyPressDelegate;
        
        public DSSCommandEvents_KeyUpEventHandler m_KeyUpDelegate;
        
        public DSSCommandEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        public DSSCommandEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        public DSSCommandEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        public DSSCommandEvents_MarqueeCycleBeginEventHandler m_MarqueeCycleBeginDelegate;
        
        public DSSCommandEvents_MarqueeCycleEndEventHandler m_MarqueeCycleEndDelegate;
        
        public DSSCommandEvents_MouseEnterEventHandler m_MouseEnterDelegate;
        
        public DSSCommandEvents_MouseExitEventHandler m_MouseExitDelegate;
        
        public DSSCommandEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;
        
        public DSSCommandEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        
        public DSSCommandEvents_OLESetDataEventHandler m_OLESetDataDelegate;
        
        public DSSCommandEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        
        public DSSCommandEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        
        public DSSCommandEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;
        
        public DSSCommandEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;
        
        /// <summary>
        /// This field starts at zero, and no code in this class reads or changes it after
        /// construction, so any value it holds is set by code outside this class.
        /// </summary>
        public int m_dwCookie;
        
        public void Click() {
            if ((this.m_ClickDelegate != null)) {
                this.m_ClickDelegate();
            }
        }
        
        public void KeyDown(short keyCode, short shift) {
            if ((this.m_KeyDownDelegate != null)) {
                this.m_KeyDownDelegate(keyCode, shift);
            }
        }
        
        /// <summary>
        /// keyAscii is passed by reference, so a handler can replace the key value; for example,
        /// setting it to 0 returns 0 to the caller.
        /// </summary>
        public void KeyPress(ref short keyAscii) {
            if ((this.m_KeyPressDelegate != null)) {
                this.m_KeyPressDelegate(ref keyAscii);
            }
        }
        
        public void KeyUp(short keyCode, short shift) {
            if ((this.m_KeyUpDelegate != null)) {
                this.m_KeyUpDelegate(keyCode, shift);
            }
        }
        
        /// <summary>
        /// The button, shift and integer coordinate arguments are passed through unchanged.
        /// MouseMove, MouseUp, MouseEnter and MouseExit below use the same four-argument shape.
        /// </summary>
        public void MouseDown(short button, short shift, int x, int y) {
            if ((this.m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(button, shift, x, y);
            }
        }
        
        public void MouseMove(short button, short shift, int x, int y) {
            if ((this.m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(button, shift, x, y);
            }
        }
        
        public void MouseUp(short button, short shift, int x, int y) {
            if ((this.m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(button, shift, x, y);
            }
        }
        
        /// <summary>
        /// The marquee and picture-frame events carry no arguments, so their handlers receive only
        /// the notification itself.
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
        
        public void MouseEnter(short button, short shift, int x, int y) {
            if ((this.m_MouseEnterDelegate != null)) {
                this.m_MouseEnterDelegate(button, shift, x, y);
            }
        }
        
        public void MouseExit(short button, short shift, int x, int y) {
            if ((this.m_MouseExitDelegate != null)) {
                this.m_MouseExitDelegate(button, shift, x, y);
            }
        }
        
        /// <summary>
        /// Both arguments are by reference, so a handler can replace the data object or change
        /// allowedEffects, and the caller sees the new values.
        /// </summary>
        public void OLEStartDrag(ref SSDataObject data, ref int allowedEffects) {
            if ((this.m_OLEStartDragDelegate != null)) {
                this.m_OLEStartDragDelegate(ref data, ref allowedEffects);
            }
        }
        
        /// <summary>
        /// effect and defaultCursors are by reference, so the values a handler leaves in them are
        /// returned to the caller.
        /// </summary>
        public void OLEGiveFeedback(ref int effect, ref bool defaultCursors) {
            if ((this.m_OLEGiveFeedbackDelegate != null)) {
                this.m_OLEGiveFeedbackDelegate(ref effect, ref defaultCursors);
            }
        }
        
        public void OLESetData(ref SSDataObject data, ref short dataFormat) {
            if ((this.m_OLESetDataDelegate != null)) {
                this.m_OLESetDataDelegate(ref data, ref dataFormat);
            }
        }
        
        /// <summary>
        /// The handler can change effect, and the caller receives the value the handler leaves.
        /// </summary>
        public void OLECompleteDrag(ref int effect) {
            if ((this.m_OLECompleteDragDelegate != null)) {
                this.m_OLECompleteDragDelegate(ref effect);
            }
        }
        
        /// <summary>
        /// Unlike the mouse events, the coordinates here are floats and every argument is by
        /// reference. state is the seventh argument, which OLEDragDrop does not have.
        /// </summary>
        public void OLEDragOver(ref SSDataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y, ref short state) {
            if ((this.m_OLEDragOverDelegate != null)) {
                this.m_OLEDragOverDelegate(ref data, ref effect, ref button, ref shift, ref x, ref y, ref state);
            }
        }
        
        /// <summary>
        /// This method takes the same arguments as OLEDragOver except state; all six remain by
        /// reference.
        /// </summary>
        public void OLEDragDrop(ref SSDataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y) {
            if ((this.m_OLEDragDropDelegate != null)) {
                this.m_OLEDragDropDelegate(ref data, ref effect, ref button, ref shift, ref x, ref y);
            }
        }
        
        public void PictureFrameChanged() {
            if ((this.m_PictureFrameChangedDelegate != null)) {
                this.m_PictureFrameChangedDelegate();
            }
        }
        
        /// <summary>
        /// Because the constructor is internal, only code in this assembly can create a sink. The
        /// explicit null and zero assignments match the default field values.
        /// </summary>
        internal DSSCommandEvents_SinkHelper() {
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
