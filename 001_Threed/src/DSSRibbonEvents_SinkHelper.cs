/*
 * Receives the events raised through the DSSRibbonEvents interface and passes each one on to its
 * own delegate field. Every interface method checks its field, and when a handler is set it calls
 * the handler with the same arguments. When the field is null, the event is dropped with no
 * effect. The delegate fields are public, so the code that holds the sink can attach or detach
 * handlers between events. The sink is created only inside this assembly and also carries an
 * integer cookie beside the delegates.
 */
using System.Runtime.InteropServices;

namespace Threed
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach the object only through the event interface it implements. FHidden marks the type as
    /// hidden in the type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class DSSRibbonEvents_SinkHelper : DSSRibbonEvents
    {
        /// <summary>
        /// Starts at 0 and is public, but none of the event methods here read or change it.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Delegates are multicast, so a field that combines several handlers makes Click invoke
        /// each of them in order. Because Value is by ref, each handler sees the Value left by the
        /// one before.
        /// </summary>
        public DSSRibbonEvents_ClickEventHandler m_ClickDelegate;

        public void Click(ref short Value)
        {
            if (this.m_ClickDelegate != null)
            {
                // Value is passed by ref, so a value the handler writes into it is returned to the
                // raising control.
                this.m_ClickDelegate(ref Value);
                return;
            }
        }

        public DSSRibbonEvents_MouseDownEventHandler m_MouseDownDelegate;

        /// <summary>
        /// Button and Shift arrive as 16-bit values and X and Y as 32-bit integers. They are passed
        /// through unchanged, with no conversion to enums or other coordinate types.
        /// </summary>
        public void MouseDown(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate(Button, Shift, X, Y);
                return;
            }
        }

        public DSSRibbonEvents_MouseMoveEventHandler m_MouseMoveDelegate;

        public void MouseMove(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseMoveDelegate != null)
            {
                this.m_MouseMoveDelegate(Button, Shift, X, Y);
                return;
            }
        }

        public DSSRibbonEvents_MouseUpEventHandler m_MouseUpDelegate;

        public void MouseUp(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate(Button, Shift, X, Y);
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

        public void MouseEnter(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseEnterDelegate != null)
            {
                this.m_MouseEnterDelegate(Button, Shift, X, Y);
                return;
            }
        }

        public DSSRibbonEvents_MouseExitEventHandler m_MouseExitDelegate;

        public void MouseExit(short Button, short Shift, int X, int Y)
        {
            if (this.m_MouseExitDelegate != null)
            {
                this.m_MouseExitDelegate(Button, Shift, X, Y);
                return;
            }
        }

        public DSSRibbonEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;

        /// <summary>
        /// Both arguments are by ref, so a handler can replace the data object or change
        /// AllowedEffects, and the new values travel back to the caller that raised the event.
        /// </summary>
        public void OLEStartDrag(ref SSDataObject Data, ref int AllowedEffects)
        {
            if (this.m_OLEStartDragDelegate != null)
            {
                this.m_OLEStartDragDelegate(ref Data, ref AllowedEffects);
                return;
            }
        }

        public DSSRibbonEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;

        /// <summary>
        /// Effect and DefaultCursors are by ref, so whatever the handler leaves in them is what the
        /// caller sees after the call returns.
        /// </summary>
        public void OLEGiveFeedback(ref int Effect, ref bool DefaultCursors)
        {
            if (this.m_OLEGiveFeedbackDelegate != null)
            {
                this.m_OLEGiveFeedbackDelegate(ref Effect, ref DefaultCursors);
                return;
            }
        }

        public DSSRibbonEvents_OLESetDataEventHandler m_OLESetDataDelegate;

        public void OLESetData(ref SSDataObject Data, ref short DataFormat)
        {
            if (this.m_OLESetDataDelegate != null)
            {
                this.m_OLESetDataDelegate(ref Data, ref DataFormat);
                return;
            }
        }

        public DSSRibbonEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;

        public void OLECompleteDrag(ref int Effect)
        {
            if (this.m_OLECompleteDragDelegate != null)
            {
                this.m_OLECompleteDragDelegate(ref Effect);
                return;
            }
        }

        public DSSRibbonEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;

        /// <summary>
        /// All seven arguments are by ref, including the float coordinates and State. A handler
        /// that assigns any of them changes the caller's variable; for example, setting Effect to 0
        /// leaves 0 in the caller's Effect.
        /// </summary>
        public void OLEDragOver(ref SSDataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y, ref short State)
        {
            if (this.m_OLEDragOverDelegate != null)
            {
                this.m_OLEDragOverDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y, ref State);
                return;
            }
        }

        public DSSRibbonEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;

        /// <summary>
        /// Same by-ref pattern as OLEDragOver, but without the State argument.
        /// </summary>
        public void OLEDragDrop(ref SSDataObject Data, ref int Effect, ref short Button, ref short Shift, ref float X, ref float Y)
        {
            if (this.m_OLEDragDropDelegate != null)
            {
                this.m_OLEDragDropDelegate(ref Data, ref Effect, ref Button, ref Shift, ref X, ref Y);
                return;
            }
        }

        public DSSRibbonEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;

        /// <summary>
        /// Carries no arguments, so a handler learns only that the event fired.
        /// </summary>
        public void PictureFrameChanged()
        {
            if (this.m_PictureFrameChangedDelegate != null)
            {
                this.m_PictureFrameChangedDelegate();
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can build a sink. Each assignment sets the value
        /// the runtime already gives a new object's fields. The sink therefore starts with cookie 0
        /// and no handlers, and every event is ignored until a delegate is assigned.
        /// </summary>
        internal DSSRibbonEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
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
