/*
 * Forwards events from a COM source interface to .NET delegates. The sealed class implements
 * DSSFrameEvents, and each of its sixteen event methods checks its matching public delegate field.
 * If the field is set, the method invokes it with the same arguments; if it is null, the method
 * does nothing. Only code in this assembly can create an instance, since the constructor is
 * internal, and that code assigns the delegate fields and m_dwCookie directly; the class itself
 * never changes them after construction.
 */
namespace Threed
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach the object only through the interfaces it implements, here DSSFrameEvents. FHidden
    /// marks the type as hidden in type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class DSSFrameEvents_SinkHelper : DSSFrameEvents
    {
        /// <summary>
        /// There is one delegate field per event method, and a null field means that event is
        /// dropped without error. If a multicast delegate is stored here, invoking it calls every
        /// attached handler in order.
        /// </summary>
        public DSSFrameEvents_ClickEventHandler m_ClickDelegate;
        public DSSFrameEvents_MouseDownEventHandler m_MouseDownDelegate;
        public DSSFrameEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public DSSFrameEvents_MouseUpEventHandler m_MouseUpDelegate;
        public DSSFrameEvents_DblClickEventHandler m_DblClickDelegate;
        public DSSFrameEvents_MarqueeCycleBeginEventHandler m_MarqueeCycleBeginDelegate;
        public DSSFrameEvents_MarqueeCycleEndEventHandler m_MarqueeCycleEndDelegate;
        public DSSFrameEvents_MouseEnterEventHandler m_MouseEnterDelegate;
        public DSSFrameEvents_MouseExitEventHandler m_MouseExitDelegate;
        public DSSFrameEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;
        public DSSFrameEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        public DSSFrameEvents_OLESetDataEventHandler m_OLESetDataDelegate;
        public DSSFrameEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        public DSSFrameEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        public DSSFrameEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;
        public DSSFrameEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;
        /// <summary>
        /// Kept for whoever creates the sink; this class only sets it to 0 in the constructor and
        /// never reads it.
        /// </summary>
        public int m_dwCookie;

        public void Click()
        {
            // The null check turns an event with no handler into a no-op rather than a
            // NullReferenceException thrown back to the event source.
            if (this.m_ClickDelegate != null)
            {
                this.m_ClickDelegate();
            }
        }

        /// <summary>
        /// button, shift, x and y are passed through unchanged, so their meaning and units are
        /// whatever the event source sends.
        /// </summary>
        public void MouseDown(short button, short shift, int x, int y)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(button, shift, x, y);
            }
        }

        public void MouseMove(short button, short shift, int x, int y)
        {
            if (this.m_MouseMoveDelegate != null)
            {
                this.m_MouseMoveDelegate(button, shift, x, y);
            }
        }

        public void MouseUp(short button, short shift, int x, int y)
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate(button, shift, x, y);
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

        public void MouseEnter(short button, short shift, int x, int y)
        {
            if (this.m_MouseEnterDelegate != null)
            {
                this.m_MouseEnterDelegate(button, shift, x, y);
            }
        }

        public void MouseExit(short button, short shift, int x, int y)
        {
            if (this.m_MouseExitDelegate != null)
            {
                this.m_MouseExitDelegate(button, shift, x, y);
            }
        }

        /// <summary>
        /// Both arguments are passed by ref, so the handler can replace the data object or change
        /// allowedEffects and the new values return to the event source. With several handlers
        /// attached, each one sees the values the previous one left.
        /// </summary>
        public void OLEStartDrag(ref SSDataObject data, ref int allowedEffects)
        {
            if (this.m_OLEStartDragDelegate != null)
            {
                this.m_OLEStartDragDelegate(ref data, ref allowedEffects);
            }
        }

        /// <summary>
        /// effect and defaultCursors are passed by ref, so the handler's chosen drop effect and
        /// cursor flag flow back to the caller.
        /// </summary>
        public void OLEGiveFeedback(ref int effect, ref bool defaultCursors)
        {
            if (this.m_OLEGiveFeedbackDelegate != null)
            {
                this.m_OLEGiveFeedbackDelegate(ref effect, ref defaultCursors);
            }
        }

        public void OLESetData(ref SSDataObject data, ref short dataFormat)
        {
            if (this.m_OLESetDataDelegate != null)
            {
                this.m_OLESetDataDelegate(ref data, ref dataFormat);
            }
        }

        public void OLECompleteDrag(ref int effect)
        {
            if (this.m_OLECompleteDragDelegate != null)
            {
                this.m_OLECompleteDragDelegate(ref effect);
            }
        }

        /// <summary>
        /// All seven arguments are forwarded by ref in the same order, so any change a handler
        /// makes to effect or state reaches the drag source.
        /// </summary>
        public void OLEDragOver(ref SSDataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y, ref short state)
        {
            if (this.m_OLEDragOverDelegate != null)
            {
                this.m_OLEDragOverDelegate(ref data, ref effect, ref button, ref shift, ref x, ref y, ref state);
            }
        }

        /// <summary>
        /// This takes the same ref arguments as OLEDragOver except state, and a handler's change to
        /// effect is returned to the caller.
        /// </summary>
        public void OLEDragDrop(ref SSDataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y)
        {
            if (this.m_OLEDragDropDelegate != null)
            {
                this.m_OLEDragDropDelegate(ref data, ref effect, ref button, ref shift, ref x, ref y);
            }
        }

        public void PictureFrameChanged()
        {
            if (this.m_PictureFrameChangedDelegate != null)
            {
                this.m_PictureFrameChangedDelegate();
            }
        }

        /// <summary>
        /// These assignments match the defaults the runtime already gives, so a new sink ignores
        /// every event until its creator fills in the delegates.
        /// </summary>
        internal DSSFrameEvents_SinkHelper()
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
            this.m_PictureFrameChangedDelegate = null;
        }
    }
}
