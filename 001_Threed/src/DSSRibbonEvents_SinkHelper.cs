using System.Runtime.InteropServices;

namespace Threed
{
    /// <summary>
    /// Receives the control's event interface calls and forwards each to a delegate field.
    /// ClassInterfaceType.None exposes only the implemented event interface to COM, and FHidden
    /// keeps the type out of type-library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class DSSRibbonEvents_SinkHelper : DSSRibbonEvents
    {
        /// <summary>
        /// Connection cookie for this sink, starting at 0. It is kept so the same connection can
        /// later be identified when the sink is detached.
        /// </summary>
        public int m_dwCookie;
        public DSSRibbonEvents_ClickEventHandler m_ClickDelegate;

        /// <summary>
        /// Every event method does nothing when its delegate is null, so an event with no handler
        /// attached is dropped silently and any ref arguments go back to the caller unchanged.
        /// </summary>
        public void Click(ref short a)
        {
            if (this.m_ClickDelegate != null)
            {
                // a is passed by ref, so a value the handler writes into it is returned to the
                // raising control.
                this.m_ClickDelegate(ref a);
                return;
            }
        }

        public DSSRibbonEvents_MouseDownEventHandler m_MouseDownDelegate;

        public void MouseDown(short a, short b, int c, int d)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(a, b, c, d);
                return;
            }
        }

        public DSSRibbonEvents_MouseMoveEventHandler m_MouseMoveDelegate;

        public void MouseMove(short a, short b, int c, int d)
        {
            if (this.m_MouseMoveDelegate != null)
            {
                this.m_MouseMoveDelegate(a, b, c, d);
                return;
            }
        }

        public DSSRibbonEvents_MouseUpEventHandler m_MouseUpDelegate;

        public void MouseUp(short a, short b, int c, int d)
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate(a, b, c, d);
                return;
            }
        }

        public DSSRibbonEvents_MarqueeCycleBeginEventHandler m_MarqueeCycleBeginDelegate;

        public void MarqueeCycleBegin()
        {
            if (this.m_MarqueeCycleBeginDelegate != null)
            {
                this.m_MarqueeCycleBeginDelegate();
                return;
            }
        }

        public DSSRibbonEvents_MarqueeCycleEndEventHandler m_MarqueeCycleEndDelegate;

        public void MarqueeCycleEnd()
        {
            if (this.m_MarqueeCycleEndDelegate != null)
            {
                this.m_MarqueeCycleEndDelegate();
                return;
            }
        }

        public DSSRibbonEvents_MouseEnterEventHandler m_MouseEnterDelegate;

        public void MouseEnter(short a, short b, int c, int d)
        {
            if (this.m_MouseEnterDelegate != null)
            {
                this.m_MouseEnterDelegate(a, b, c, d);
                return;
            }
        }

        public DSSRibbonEvents_MouseExitEventHandler m_MouseExitDelegate;

        public void MouseExit(short a, short b, int c, int d)
        {
            if (this.m_MouseExitDelegate != null)
            {
                this.m_MouseExitDelegate(a, b, c, d);
                return;
            }
        }

        public DSSRibbonEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;

        /// <summary>
        /// Drag-and-drop events pass their arguments by ref so handlers can write results, such as
        /// allowed effects or a cancel flag, back to the control. With no handler, the control gets
        /// its own values back.
        /// </summary>
        public void OLEStartDrag(ref SSDataObject a, ref int b)
        {
            if (this.m_OLEStartDragDelegate != null)
            {
                this.m_OLEStartDragDelegate(ref a, ref b);
                return;
            }
        }

        public DSSRibbonEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;

        public void OLEGiveFeedback(ref int a, ref bool b)
        {
            if (this.m_OLEGiveFeedbackDelegate != null)
            {
                this.m_OLEGiveFeedbackDelegate(ref a, ref b);
                return;
            }
        }

        public DSSRibbonEvents_OLESetDataEventHandler m_OLESetDataDelegate;

        public void OLESetData(ref SSDataObject a, ref short b)
        {
            if (this.m_OLESetDataDelegate != null)
            {
                this.m_OLESetDataDelegate(ref a, ref b);
                return;
            }
        }

        public DSSRibbonEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;

        public void OLECompleteDrag(ref int a)
        {
            if (this.m_OLECompleteDragDelegate != null)
            {
                this.m_OLECompleteDragDelegate(ref a);
                return;
            }
        }

        public DSSRibbonEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;

        /// <summary>
        /// All seven arguments pass through in order and by ref. Reordering them here would
        /// silently hand handlers the wrong values, since several share the same type.
        /// </summary>
        public void OLEDragOver(ref SSDataObject a, ref int b, ref short c, ref short d, ref float e, ref float f, ref short g)
        {
            if (this.m_OLEDragOverDelegate != null)
            {
                this.m_OLEDragOverDelegate(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
                return;
            }
        }

        public DSSRibbonEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;

        public void OLEDragDrop(ref SSDataObject a, ref int b, ref short c, ref short d, ref float e, ref float f)
        {
            if (this.m_OLEDragDropDelegate != null)
            {
                this.m_OLEDragDropDelegate(ref a, ref b, ref c, ref d, ref e, ref f);
                return;
            }
        }

        public DSSRibbonEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;

        public void PictureFrameChanged()
        {
            if (this.m_PictureFrameChangedDelegate != null)
            {
                this.m_PictureFrameChangedDelegate();
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink. Each sink starts with no
        /// connection (cookie 0) and no handlers.
        /// </summary>
        internal DSSRibbonEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            // These assignments repeat the CLR's default null, so every event is ignored until a
            // delegate is set.
            this.m_ClickDelegate = null;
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
