namespace Threed
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Receives the panel's COM event calls through the DSSPanelEvents interface and forwards each
    /// one to the matching delegate field. An event with no delegate attached is dropped silently,
    /// so the control never sees an error for it.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class DSSPanelEvents_SinkHelper : DSSPanelEvents
    {
        public DSSPanelEvents_ClickEventHandler m_ClickDelegate;
        public DSSPanelEvents_MouseDownEventHandler m_MouseDownDelegate;
        public DSSPanelEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public DSSPanelEvents_MouseUpEventHandler m_MouseUpDelegate;
        public DSSPanelEvents_DblClickEventHandler m_DblClickDelegate;
        public DSSPanelEvents_MarqueeCycleBeginEventHandler m_MarqueeCycleBeginDelegate;
        public DSSPanelEvents_MarqueeCycleEndEventHandler m_MarqueeCycleEndDelegate;
        public DSSPanelEvents_MouseEnterEventHandler m_MouseEnterDelegate;
        public DSSPanelEvents_MouseExitEventHandler m_MouseExitDelegate;
        public DSSPanelEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;
        public DSSPanelEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        public DSSPanelEvents_OLESetDataEventHandler m_OLESetDataDelegate;
        public DSSPanelEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        public DSSPanelEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        public DSSPanelEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;
        public DSSPanelEvents_ResizeEventHandler m_ResizeDelegate;
        public DSSPanelEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;
        /// <summary>
        /// Connection-point cookie for this sink. It stays 0 until the sink is registered with the
        /// control, and it is the value needed to disconnect the sink later.
        /// </summary>
        public int m_dwCookie;

        public void Click()
        {
            // The field is read twice, once for the null test and once for the call. If a handler
            // is removed between the two reads, the call can still run on null. The event methods
            // below share this pattern.
            if (this.m_ClickDelegate != null)
            {
                this.m_ClickDelegate();
            }
        }

        public void DblClick()
        {
            if (this.m_DblClickDelegate != null)
            {
                this.m_DblClickDelegate();
            }
        }

        public void MarqueeCycleBegin()
        {
            if (this.m_MarqueeCycleBeginDelegate != null)
            {
                this.m_MarqueeCycleBeginDelegate();
            }
        }

        public void MarqueeCycleEnd()
        {
            if (this.m_MarqueeCycleEndDelegate != null)
            {
                this.m_MarqueeCycleEndDelegate();
            }
        }

        /// <summary>
        /// The four arguments are forwarded unchanged and in the same order. The delegate signature
        /// must keep the short, short, int, int layout of the interface method. The other mouse
        /// handlers below follow the same rule.
        /// </summary>
        public void MouseDown(short a, short b, int c, int d)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(a, b, c, d);
            }
        }

        public void MouseEnter(short a, short b, int c, int d)
        {
            if (this.m_MouseEnterDelegate != null)
            {
                this.m_MouseEnterDelegate(a, b, c, d);
            }
        }

        public void MouseExit(short a, short b, int c, int d)
        {
            if (this.m_MouseExitDelegate != null)
            {
                this.m_MouseExitDelegate(a, b, c, d);
            }
        }

        public void MouseMove(short a, short b, int c, int d)
        {
            if (this.m_MouseMoveDelegate != null)
            {
                this.m_MouseMoveDelegate(a, b, c, d);
            }
        }

        public void MouseUp(short a, short b, int c, int d)
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate(a, b, c, d);
            }
        }

        /// <summary>
        /// Parameters passed by ref go back to the control after the handler returns. A handler can
        /// therefore change a value to affect the drag operation. With no handler attached, the
        /// control gets back exactly what it sent.
        /// </summary>
        public void OLECompleteDrag(ref int a)
        {
            if (this.m_OLECompleteDragDelegate != null)
            {
                this.m_OLECompleteDragDelegate(ref a);
            }
        }

        /// <summary>
        /// The ref arguments are handed straight through. A handler's writes to a, b and the rest
        /// reach the control's copies unchanged.
        /// </summary>
        public void OLEDragDrop(ref SSDataObject a, ref int b, ref short c, ref short d, ref float e, ref float f)
        {
            if (this.m_OLEDragDropDelegate != null)
            {
                this.m_OLEDragDropDelegate(ref a, ref b, ref c, ref d, ref e, ref f);
            }
        }

        /// <summary>
        /// Same pass-through as OLEDragDrop, plus the extra g argument, which is also returned by
        /// ref.
        /// </summary>
        public void OLEDragOver(ref SSDataObject a, ref int b, ref short c, ref short d, ref float e, ref float f, ref short g)
        {
            if (this.m_OLEDragOverDelegate != null)
            {
                this.m_OLEDragOverDelegate(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
            }
        }

        /// <summary>
        /// When no handler is attached, b comes back unchanged. The control then handles feedback
        /// as it would without a host handler.
        /// </summary>
        public void OLEGiveFeedback(ref int a, ref bool b)
        {
            if (this.m_OLEGiveFeedbackDelegate != null)
            {
                this.m_OLEGiveFeedbackDelegate(ref a, ref b);
            }
        }

        public void OLESetData(ref SSDataObject a, ref short b)
        {
            if (this.m_OLESetDataDelegate != null)
            {
                this.m_OLESetDataDelegate(ref a, ref b);
            }
        }

        public void OLEStartDrag(ref SSDataObject a, ref int b)
        {
            if (this.m_OLEStartDragDelegate != null)
            {
                this.m_OLEStartDragDelegate(ref a, ref b);
            }
        }

        public void PictureFrameChanged()
        {
            if (this.m_PictureFrameChangedDelegate != null)
            {
                this.m_PictureFrameChangedDelegate();
            }
        }

        public void Resize()
        {
            if (this.m_ResizeDelegate != null)
            {
                this.m_ResizeDelegate();
            }
        }

        /// <summary>
        /// Internal, so only this assembly can create a sink. Every delegate starts null, which
        /// means every event is ignored until a handler is assigned. The cookie starts at 0, which
        /// means the sink is not connected.
        /// </summary>
        internal DSSPanelEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ClickDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_DblClickDelegate = null;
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
            this.m_ResizeDelegate = null;
            this.m_PictureFrameChangedDelegate = null;
        }
    }
}
