namespace Threed {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Sink object handed to the control's connection point; each event method forwards to its
    /// delegate field, and an event whose field is null is silently dropped, so an unsubscribed
    /// event costs nothing and never throws.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class DSSCheckEvents_SinkHelper : DSSCheckEvents {
        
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
        
        /// <summary>
        /// Connection cookie for this sink's advise; it stays 0 from the constructor until set, and
        /// it must be kept so the same connection can later be unadvised.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The argument is passed by reference, so a handler's change to it is written back to the
        /// control when this call returns.
        /// </summary>
        public void Click(ref short a) {
            if ((this.m_ClickDelegate != null)) {
                this.m_ClickDelegate(ref a);
            }
        }
        
        public void KeyDown(short a, short b) {
            if ((this.m_KeyDownDelegate != null)) {
                this.m_KeyDownDelegate(a, b);
            }
        }
        
        public void KeyPress(ref short a) {
            if ((this.m_KeyPressDelegate != null)) {
                this.m_KeyPressDelegate(ref a);
            }
        }
        
        public void KeyUp(short a, short b) {
            if ((this.m_KeyUpDelegate != null)) {
                this.m_KeyUpDelegate(a, b);
            }
        }
        
        public void MouseDown(short a, short b, int c, int d) {
            if ((this.m_MouseDownDelegate != null)) {
                this.m_MouseDownDelegate(a, b, c, d);
            }
        }
        
        public void MouseMove(short a, short b, int c, int d) {
            if ((this.m_MouseMoveDelegate != null)) {
                this.m_MouseMoveDelegate(a, b, c, d);
            }
        }
        
        public void MouseUp(short a, short b, int c, int d) {
            if ((this.m_MouseUpDelegate != null)) {
                this.m_MouseUpDelegate(a, b, c, d);
            }
        }
        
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
        
        public void MouseEnter(short a, short b, int c, int d) {
            if ((this.m_MouseEnterDelegate != null)) {
                this.m_MouseEnterDelegate(a, b, c, d);
            }
        }
        
        public void MouseExit(short a, short b, int c, int d) {
            if ((this.m_MouseExitDelegate != null)) {
                this.m_MouseExitDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// Both arguments are by reference: the handler may replace the data object and change the
        /// value in b, and the control sees the results after the call.
        /// </summary>
        public void OLEStartDrag(ref Threed.SSDataObject a, ref int b) {
            if ((this.m_OLEStartDragDelegate != null)) {
                this.m_OLEStartDragDelegate(ref a, ref b);
            }
        }
        
        /// <summary>
        /// A handler can change both values in place; without a handler they return to the control
        /// as they came in.
        /// </summary>
        public void OLEGiveFeedback(ref int a, ref bool b) {
            if ((this.m_OLEGiveFeedbackDelegate != null)) {
                this.m_OLEGiveFeedbackDelegate(ref a, ref b);
            }
        }
        
        public void OLESetData(ref Threed.SSDataObject a, ref short b) {
            if ((this.m_OLESetDataDelegate != null)) {
                this.m_OLESetDataDelegate(ref a, ref b);
            }
        }
        
        public void OLECompleteDrag(ref int a) {
            if ((this.m_OLECompleteDragDelegate != null)) {
                this.m_OLECompleteDragDelegate(ref a);
            }
        }
        
        /// <summary>
        /// All seven arguments round-trip through the handler by reference, so the handler can
        /// rewrite any of them; with no handler the control gets its own values back unchanged.
        /// </summary>
        public void OLEDragOver(ref Threed.SSDataObject a, ref int b, ref short c, ref short d, ref float e, ref float f, ref short g) {
            if ((this.m_OLEDragOverDelegate != null)) {
                this.m_OLEDragOverDelegate(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
            }
        }
        
        /// <summary>
        /// Same by-reference pass-through as the drag-over event, minus the last argument.
        /// </summary>
        public void OLEDragDrop(ref Threed.SSDataObject a, ref int b, ref short c, ref short d, ref float e, ref float f) {
            if ((this.m_OLEDragDropDelegate != null)) {
                this.m_OLEDragDropDelegate(ref a, ref b, ref c, ref d, ref e, ref f);
            }
        }
        
        public void PictureFrameChanged() {
            if ((this.m_PictureFrameChangedDelegate != null)) {
                this.m_PictureFrameChangedDelegate();
            }
        }
        
        /// <summary>
        /// Internal so only this assembly creates sinks; every delegate starts null and the cookie
        /// starts at 0, meaning nothing is forwarded until a field is assigned.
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
