/*
 * Receives DSSOptionEvents callbacks and forwards each one to a matching public delegate field,
 * doing nothing when that field is null. Code in the same assembly creates the helper, assigns the
 * delegates it wants and keeps the integer cookie alongside them. The event source then calls the
 * interface methods. Arguments passed by reference flow both ways, so a handler that changes them
 * hands the new values back to the caller.
 */
namespace Threed
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this object only through the DSSOptionEvents
    /// interface it implements. No interface is built from the class's own public members.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class DSSOptionEvents_SinkHelper : Threed.DSSOptionEvents
    {
        /// <summary>
        /// Each delegate field starts null and stays null until other code sets it. A null field
        /// means the matching event is dropped. Because the fields are public, any holder of the
        /// sink can replace or clear one at any time.
        /// </summary>
        public Threed.DSSOptionEvents_ClickEventHandler m_ClickDelegate;

        public Threed.DSSOptionEvents_KeyDownEventHandler m_KeyDownDelegate;

        public Threed.DSSOptionEvents_KeyPressEventHandler m_KeyPressDelegate;

        public Threed.DSSOptionEvents_KeyUpEventHandler m_KeyUpDelegate;

        public Threed.DSSOptionEvents_MouseDownEventHandler m_MouseDownDelegate;

        public Threed.DSSOptionEvents_MouseMoveEventHandler m_MouseMoveDelegate;

        public Threed.DSSOptionEvents_MouseUpEventHandler m_MouseUpDelegate;

        public Threed.DSSOptionEvents_DblClickEventHandler m_DblClickDelegate;

        public Threed.DSSOptionEvents_MarqueeCycleBeginEventHandler m_MarqueeCycleBeginDelegate;

        public Threed.DSSOptionEvents_MarqueeCycleEndEventHandler m_MarqueeCycleEndDelegate;

        public Threed.DSSOptionEvents_MouseEnterEventHandler m_MouseEnterDelegate;

        public Threed.DSSOptionEvents_MouseExitEventHandler m_MouseExitDelegate;

        public Threed.DSSOptionEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;

        public Threed.DSSOptionEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;

        public Threed.DSSOptionEvents_OLESetDataEventHandler m_OLESetDataDelegate;

        public Threed.DSSOptionEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;

        public Threed.DSSOptionEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;

        public Threed.DSSOptionEvents_OLEDragDropEventHandler m_OLEDragDropDelegate;

        public Threed.DSSOptionEvents_PictureFrameChangedEventHandler m_PictureFrameChangedDelegate;

        /// <summary>
        /// Holds an integer token kept next to the delegates. The constructor sets it to 0 and
        /// nothing in this class reads it, so whoever registers the sink decides its value.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Value is passed by reference, so a handler that writes to it changes the short the event
        /// source sees after the call returns. With no handler, value comes back unchanged.
        /// </summary>
        public void Click(ref short value)
        {
            if ((this.m_ClickDelegate != null))
            {
                this.m_ClickDelegate(ref value);
            }
        }

        public void KeyDown(short keyCode, short shift)
        {
            if ((this.m_KeyDownDelegate != null))
            {
                this.m_KeyDownDelegate(keyCode, shift);
            }
        }

        public void KeyPress(ref short keyAscii)
        {
            if ((this.m_KeyPressDelegate != null))
            {
                this.m_KeyPressDelegate(ref keyAscii);
            }
        }

        public void KeyUp(short keyCode, short shift)
        {
            if ((this.m_KeyUpDelegate != null))
            {
                this.m_KeyUpDelegate(keyCode, shift);
            }
        }

        /// <summary>
        /// The mouse events pass button, shift and the integer coordinates by value. The handler
        /// sees copies and cannot alter what the source holds.
        /// </summary>
        public void MouseDown(short button, short shift, int x, int y)
        {
            if ((this.m_MouseDownDelegate != null))
            {
                this.m_MouseDownDelegate(button, shift, x, y);
            }
        }

        public void MouseMove(short button, short shift, int x, int y)
        {
            if ((this.m_MouseMoveDelegate != null))
            {
                this.m_MouseMoveDelegate(button, shift, x, y);
            }
        }

        public void MouseUp(short button, short shift, int x, int y)
        {
            if ((this.m_MouseUpDelegate != null))
            {
                this.m_MouseUpDelegate(button, shift, x, y);
            }
        }

        public void DblClick(ref short value)
        {
            if ((this.m_DblClickDelegate != null))
            {
                this.m_DblClickDelegate(ref value);
            }
        }

        /// <summary>
        /// Parameterless notifications carry no data, so the only effect is running the handler if
        /// one is set.
        /// </summary>
        public void MarqueeCycleBegin()
        {
            if ((this.m_MarqueeCycleBeginDelegate != null))
            {
                this.m_MarqueeCycleBeginDelegate();
            }
        }

        public void MarqueeCycleEnd()
        {
            if ((this.m_MarqueeCycleEndDelegate != null))
            {
                this.m_MarqueeCycleEndDelegate();
            }
        }

        public void MouseEnter(short button, short shift, int x, int y)
        {
            if ((this.m_MouseEnterDelegate != null))
            {
                this.m_MouseEnterDelegate(button, shift, x, y);
            }
        }

        public void MouseExit(short button, short shift, int x, int y)
        {
            if ((this.m_MouseExitDelegate != null))
            {
                this.m_MouseExitDelegate(button, shift, x, y);
            }
        }

        /// <summary>
        /// Both the data object and allowedEffects are by reference. The handler can replace the
        /// SSDataObject reference itself or change the effects value, and the caller sees either
        /// change.
        /// </summary>
        public void OLEStartDrag(ref Threed.SSDataObject data, ref int allowedEffects)
        {
            if ((this.m_OLEStartDragDelegate != null))
            {
                this.m_OLEStartDragDelegate(ref data, ref allowedEffects);
            }
        }

        /// <summary>
        /// The handler can rewrite effect and defaultCursors. With no handler, both return exactly
        /// as the source passed them.
        /// </summary>
        public void OLEGiveFeedback(ref int effect, ref bool defaultCursors)
        {
            if ((this.m_OLEGiveFeedbackDelegate != null))
            {
                this.m_OLEGiveFeedbackDelegate(ref effect, ref defaultCursors);
            }
        }

        public void OLESetData(ref Threed.SSDataObject data, ref short dataFormat)
        {
            if ((this.m_OLESetDataDelegate != null))
            {
                this.m_OLESetDataDelegate(ref data, ref dataFormat);
            }
        }

        /// <summary>
        /// Effect is by reference. A handler can overwrite it, and without one it returns as
        /// passed.
        /// </summary>
        public void OLECompleteDrag(ref int effect)
        {
            if ((this.m_OLECompleteDragDelegate != null))
            {
                this.m_OLECompleteDragDelegate(ref effect);
            }
        }

        /// <summary>
        /// All seven arguments, including the float coordinates and state, are by reference. Any of
        /// them that the handler overwrites is returned to the event source.
        /// </summary>
        public void OLEDragOver(ref Threed.SSDataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y, ref short state)
        {
            if ((this.m_OLEDragOverDelegate != null))
            {
                this.m_OLEDragOverDelegate(ref data, ref effect, ref button, ref shift, ref x, ref y, ref state);
            }
        }

        /// <summary>
        /// Mirrors OLEDragOver without the state argument. The same pass-back rule applies to the
        /// remaining six by-reference arguments.
        /// </summary>
        public void OLEDragDrop(ref Threed.SSDataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y)
        {
            if ((this.m_OLEDragDropDelegate != null))
            {
                this.m_OLEDragDropDelegate(ref data, ref effect, ref button, ref shift, ref x, ref y);
            }
        }

        public void PictureFrameChanged()
        {
            if ((this.m_PictureFrameChangedDelegate != null))
            {
                this.m_PictureFrameChangedDelegate();
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can build a sink. It starts
        /// with a zero cookie and no handlers, so every incoming event is a no-op until delegates
        /// are assigned.
        /// </summary>
        internal DSSOptionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ClickDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_KeyPressDelegate = null;
            this.m_KeyUpDelegate = null;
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
