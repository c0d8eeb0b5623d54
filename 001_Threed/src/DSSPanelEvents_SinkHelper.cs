/*
 * Receives the panel callbacks declared by DSSPanelEvents and hands each one to a matching
 * delegate field. Every callback method tests its own field and returns without doing anything
 * when that field is null, so an event with no handler attached is dropped. The delegate fields
 * are public, so handlers are attached or removed by assigning them directly; the constructor only
 * clears them. The drag-and-drop callbacks pass their by-ref arguments on by ref, so anything a
 * handler writes goes back to the caller. Besides the delegates, the only state is the integer
 * m_dwCookie.
 */
namespace Threed
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means COM sees no generated class interface, only the DSSPanelEvents
    /// interface this class implements. FHidden marks the type as hidden in the type library.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class DSSPanelEvents_SinkHelper : DSSPanelEvents
    {
        /// <summary>
        /// Each field holds at most one delegate, which may be multicast. A null field means that
        /// event is ignored.
        /// </summary>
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
        /// Plain integer kept beside the delegates. The constructor sets it to zero, and nothing
        /// else in this class reads or changes it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The null test matters because invoking a null delegate throws NullReferenceException.
        /// With the test, a Click that no handler wants simply returns.
        /// </summary>
        public void Click()
        {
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
        /// Button, Shift, X and Y go to the handler by value, unchanged. A handler that alters them
        /// affects only its own copies, unlike the ref arguments of the OLE callbacks.
        /// </summary>
        public void MouseDown(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(Button, Shift, X, Y);
            }
        }

        /// <summary>
        /// MouseEnter and MouseExit take the same four arguments as the other mouse callbacks and
        /// forward them the same way.
        /// </summary>
        public void MouseEnter(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseEnterDelegate != null)
            {
                this.m_MouseEnterDelegate(Button, Shift, X, Y);
            }
        }

        public void MouseExit(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseExitDelegate != null)
            {
                this.m_MouseExitDelegate(Button, Shift, X, Y);
            }
        }

        public void MouseMove(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseMoveDelegate != null)
            {
                this.m_MouseMoveDelegate(Button, Shift, X, Y);
            }
        }

        public void MouseUp(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate(Button, Shift, X, Y);
            }
        }

        /// <summary>
        /// Effect is passed by ref. With no handler it comes back exactly as the caller sent it,
        /// and with a handler it carries whatever the handler last stored.
        /// </summary>
        public void OLECompleteDrag(ref int Effect)
        {
            if (this.m_OLECompleteDragDelegate != null)
            {
                this.m_OLECompleteDragDelegate(ref Effect);
            }
        }

        /// <summary>
        /// The ref arguments are handed straight through. A handler's writes to Data, Effect and the rest
        /// reach the control's copies unchanged.
        /// </summary>
        public void OLEDragDrop(ref SSDataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y)
        {
            if (this.m_OLEDragDropDelegate != null)
            {
                this.m_OLEDragDropDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y);
            }
        }

        /// <summary>
        /// Same pass-through as OLEDragDrop, plus the extra State argument, which is also returned by
        /// ref.
        /// </summary>
        public void OLEDragOver(ref SSDataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y, ref short State)
        {
            if (this.m_OLEDragOverDelegate != null)
            {
                this.m_OLEDragOverDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y, ref State);
            }
        }

        /// <summary>
        /// When no handler is attached, DefaultCursors comes back unchanged. The control then handles feedback
        /// as it would without a host handler.
        /// </summary>
        public void OLEGiveFeedback(ref int Effect, ref bool DefaultCursors)
        {
            if (this.m_OLEGiveFeedbackDelegate != null)
            {
                this.m_OLEGiveFeedbackDelegate(ref Effect, ref DefaultCursors);
            }
        }

        /// <summary>
        /// Both Data and DataFormat are forwarded by ref. A handler can therefore replace the data
        /// object or change the format, and the caller sees the new values.
        /// </summary>
        public void OLESetData(ref SSDataObject Data, ref short DataFormat)
        {
            if (this.m_OLESetDataDelegate != null)
            {
                this.m_OLESetDataDelegate(ref Data, ref DataFormat);
            }
        }

        /// <summary>
        /// AllowedEffects is by ref, so a handler can narrow or widen the effects offered for the
        /// drag. With no handler, the caller's value is returned untouched.
        /// </summary>
        public void OLEStartDrag(ref SSDataObject Data, ref int AllowedEffects)
        {
            if (this.m_OLEStartDragDelegate != null)
            {
                this.m_OLEStartDragDelegate(ref Data, ref AllowedEffects);
            }
        }

        /// <summary>
        /// Takes no arguments and, like Resize, is only a notification. Nothing is returned to the
        /// caller.
        /// </summary>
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
        /// Being internal, this constructor can only be called from within the same assembly. It
        /// leaves every delegate null and the cookie zero, so until handlers are assigned every
        /// callback is a no-op.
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
