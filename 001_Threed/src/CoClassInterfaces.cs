/*
 * Declares the managed types through which callers create the library's COM objects and subscribe
 * to their events. Each coclass interface names a class with CoClass, so C# code can write new on
 * the interface and receive an instance of that class. SSFrame, SSCommand and SSRibbon also
 * inherit an event interface, so a single reference can both call methods and attach handlers.
 * Each event interface is bound by ComEventInterface to a source dispinterface and a provider
 * type. The partial classes at the end repeat the frame, command and ribbon events as extern
 * members for the runtime to implement.
 */
namespace Threed
{
    using System.Runtime.InteropServices;

    // The coclass interfaces: each names its class and carries its interface's IID.
    [ComImport, Guid("6B976287-3692-11D0-9B8A-0000C0F04C96"), CoClass(typeof(SSDataObjectClass))]
    public interface SSDataObject : ISSDataObject
    {
    }

    /// <summary>
    /// SSDataObjectFiles, like SSDataObject, adds no members and no event interface, so a reference
    /// to it exposes only what its base interface declares, and new SSDataObjectFiles() yields an
    /// SSDataObjectFilesClass.
    /// </summary>
    [ComImport, Guid("6B976285-3692-11D0-9B8A-0000C0F04C96"), CoClass(typeof(SSDataObjectFilesClass))]
    public interface SSDataObjectFiles : ISSDataObjectFiles
    {
    }

    /// <summary>
    /// Because SSFrame inherits both ISSFrame and DSSFrameEvents_Event, code holding an SSFrame can
    /// call the frame's methods and attach its sixteen event handlers without casting to
    /// SSFrameClass.
    /// </summary>
    [ComImport, Guid("D678A4B8-9236-4283-99FB-5FC707E07025"), CoClass(typeof(SSFrameClass))]
    public interface SSFrame : ISSFrame, DSSFrameEvents_Event
    {
    }

    /// <summary>
    /// SSCommand joins ISSCommand to DSSCommandEvents_Event the same way; its eighteen events
    /// include KeyDown, KeyPress and KeyUp, which the frame and ribbon event sets do not have.
    /// </summary>
    [ComImport, Guid("EDAACF7B-EE72-4C36-93E9-7D39F1039400"), CoClass(typeof(SSCommandClass))]
    public interface SSCommand : ISSCommand, DSSCommandEvents_Event
    {
    }

    /// <summary>
    /// SSRibbon does the same with DSSRibbonEvents_Event, the smallest set here at fifteen events,
    /// with neither key events nor DblClick.
    /// </summary>
    [ComImport, Guid("936102E9-D288-483E-A85E-D43D2E60272F"), CoClass(typeof(SSRibbonClass))]
    public interface SSRibbon : ISSRibbon, DSSRibbonEvents_Event
    {
    }

    // The source interfaces: managed events over each control's connection point, served by its event provider.
    [ComEventInterface(typeof(DSSCheckEvents), typeof(DSSCheckEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface DSSCheckEvents_Event
    {
        /// <summary>
        /// TypeLibType((short)16) is TypeLibTypeFlags.FHidden, and ComVisible(false) keeps the
        /// interface out of any type library exported from this assembly. All six event interfaces
        /// share the same fifteen events: Click, the three mouse-button events, the two marquee
        /// events, MouseEnter, MouseExit, the six OLE drag events and PictureFrameChanged. They
        /// differ only in the key events, DblClick and the panel's Resize; the check set adds the
        /// three key events for eighteen in all.
        /// </summary>
        event DSSCheckEvents_ClickEventHandler Click;
        event DSSCheckEvents_KeyDownEventHandler KeyDown;
        event DSSCheckEvents_KeyPressEventHandler KeyPress;
        event DSSCheckEvents_KeyUpEventHandler KeyUp;
        event DSSCheckEvents_MouseDownEventHandler MouseDown;
        event DSSCheckEvents_MouseMoveEventHandler MouseMove;
        event DSSCheckEvents_MouseUpEventHandler MouseUp;
        event DSSCheckEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        event DSSCheckEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        event DSSCheckEvents_MouseEnterEventHandler MouseEnter;
        event DSSCheckEvents_MouseExitEventHandler MouseExit;
        /// <summary>
        /// The six OLE events come in the same order in every event interface: start drag, give
        /// feedback, set data, complete drag, drag over, drag drop.
        /// </summary>
        event DSSCheckEvents_OLEStartDragEventHandler OLEStartDrag;
        event DSSCheckEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        event DSSCheckEvents_OLESetDataEventHandler OLESetData;
        event DSSCheckEvents_OLECompleteDragEventHandler OLECompleteDrag;
        event DSSCheckEvents_OLEDragOverEventHandler OLEDragOver;
        event DSSCheckEvents_OLEDragDropEventHandler OLEDragDrop;
        event DSSCheckEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    /// <summary>
    /// This is the event interface SSCommand inherits; adding and removing its handlers goes to
    /// DSSCommandEvents_EventProvider, whose explicit implementations are declared below.
    /// </summary>
    [ComEventInterface(typeof(DSSCommandEvents), typeof(DSSCommandEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface DSSCommandEvents_Event
    {
        /// <summary>
        /// The command set matches the check set event for event and in the same order, differing
        /// only in its delegate types, which come from the DSSCommandEvents_ family.
        /// </summary>
        event DSSCommandEvents_ClickEventHandler Click;
        event DSSCommandEvents_KeyDownEventHandler KeyDown;
        event DSSCommandEvents_KeyPressEventHandler KeyPress;
        event DSSCommandEvents_KeyUpEventHandler KeyUp;
        event DSSCommandEvents_MouseDownEventHandler MouseDown;
        event DSSCommandEvents_MouseMoveEventHandler MouseMove;
        event DSSCommandEvents_MouseUpEventHandler MouseUp;
        event DSSCommandEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        event DSSCommandEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        event DSSCommandEvents_MouseEnterEventHandler MouseEnter;
        event DSSCommandEvents_MouseExitEventHandler MouseExit;
        event DSSCommandEvents_OLEStartDragEventHandler OLEStartDrag;
        event DSSCommandEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        event DSSCommandEvents_OLESetDataEventHandler OLESetData;
        event DSSCommandEvents_OLECompleteDragEventHandler OLECompleteDrag;
        event DSSCommandEvents_OLEDragOverEventHandler OLEDragOver;
        event DSSCommandEvents_OLEDragDropEventHandler OLEDragDrop;
        event DSSCommandEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    /// <summary>
    /// SSFrame inherits this interface, and SSFrameClass below declares the same sixteen events in
    /// the same order; the delegate types are declared next to the DSSFrameEvents dispinterface.
    /// </summary>
    [ComEventInterface(typeof(DSSFrameEvents), typeof(DSSFrameEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface DSSFrameEvents_Event
    {
        event DSSFrameEvents_ClickEventHandler Click;
        event DSSFrameEvents_MouseDownEventHandler MouseDown;
        event DSSFrameEvents_MouseMoveEventHandler MouseMove;
        event DSSFrameEvents_MouseUpEventHandler MouseUp;
        event DSSFrameEvents_DblClickEventHandler DblClick;
        event DSSFrameEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        event DSSFrameEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        event DSSFrameEvents_MouseEnterEventHandler MouseEnter;
        event DSSFrameEvents_MouseExitEventHandler MouseExit;
        event DSSFrameEvents_OLEStartDragEventHandler OLEStartDrag;
        event DSSFrameEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        event DSSFrameEvents_OLESetDataEventHandler OLESetData;
        event DSSFrameEvents_OLECompleteDragEventHandler OLECompleteDrag;
        event DSSFrameEvents_OLEDragOverEventHandler OLEDragOver;
        event DSSFrameEvents_OLEDragDropEventHandler OLEDragDrop;
        event DSSFrameEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    /// <summary>
    /// The option set is the largest at nineteen events and the only one with both the key events
    /// and DblClick. Its Click and DblClick delegates take a ref short Value, so handlers written
    /// for the frame's parameterless Click do not fit.
    /// </summary>
    [ComEventInterface(typeof(DSSOptionEvents), typeof(DSSOptionEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface DSSOptionEvents_Event
    {
        event DSSOptionEvents_ClickEventHandler Click;
        event DSSOptionEvents_KeyDownEventHandler KeyDown;
        event DSSOptionEvents_KeyPressEventHandler KeyPress;
        event DSSOptionEvents_KeyUpEventHandler KeyUp;
        event DSSOptionEvents_MouseDownEventHandler MouseDown;
        event DSSOptionEvents_MouseMoveEventHandler MouseMove;
        event DSSOptionEvents_MouseUpEventHandler MouseUp;
        /// <summary>
        /// DblClick sits right after the mouse-button events here, the same place it takes in the
        /// frame and panel sets.
        /// </summary>
        event DSSOptionEvents_DblClickEventHandler DblClick;
        event DSSOptionEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        event DSSOptionEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        event DSSOptionEvents_MouseEnterEventHandler MouseEnter;
        event DSSOptionEvents_MouseExitEventHandler MouseExit;
        event DSSOptionEvents_OLEStartDragEventHandler OLEStartDrag;
        event DSSOptionEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        event DSSOptionEvents_OLESetDataEventHandler OLESetData;
        event DSSOptionEvents_OLECompleteDragEventHandler OLECompleteDrag;
        event DSSOptionEvents_OLEDragOverEventHandler OLEDragOver;
        event DSSOptionEvents_OLEDragDropEventHandler OLEDragDrop;
        event DSSOptionEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    /// <summary>
    /// The panel set has DblClick but no key events, and it is the only one with Resize; none of
    /// the coclass interfaces above inherits it, nor the check or option sets.
    /// </summary>
    [ComEventInterface(typeof(DSSPanelEvents), typeof(DSSPanelEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface DSSPanelEvents_Event
    {
        event DSSPanelEvents_ClickEventHandler Click;
        event DSSPanelEvents_MouseDownEventHandler MouseDown;
        event DSSPanelEvents_MouseMoveEventHandler MouseMove;
        event DSSPanelEvents_MouseUpEventHandler MouseUp;
        event DSSPanelEvents_DblClickEventHandler DblClick;
        event DSSPanelEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        event DSSPanelEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        event DSSPanelEvents_MouseEnterEventHandler MouseEnter;
        event DSSPanelEvents_MouseExitEventHandler MouseExit;
        event DSSPanelEvents_OLEStartDragEventHandler OLEStartDrag;
        event DSSPanelEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        event DSSPanelEvents_OLESetDataEventHandler OLESetData;
        event DSSPanelEvents_OLECompleteDragEventHandler OLECompleteDrag;
        event DSSPanelEvents_OLEDragOverEventHandler OLEDragOver;
        event DSSPanelEvents_OLEDragDropEventHandler OLEDragDrop;
        event DSSPanelEvents_ResizeEventHandler Resize;
        event DSSPanelEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    /// <summary>
    /// The ribbon set is exactly the fifteen events shared by all six interfaces; SSRibbon inherits
    /// it and SSRibbonClass below mirrors it.
    /// </summary>
    [ComEventInterface(typeof(DSSRibbonEvents), typeof(DSSRibbonEvents_EventProvider)), ComVisible(false), TypeLibType((short)16)]
    public interface DSSRibbonEvents_Event
    {
        event DSSRibbonEvents_ClickEventHandler Click;
        event DSSRibbonEvents_MouseDownEventHandler MouseDown;
        event DSSRibbonEvents_MouseMoveEventHandler MouseMove;
        event DSSRibbonEvents_MouseUpEventHandler MouseUp;
        event DSSRibbonEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        event DSSRibbonEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        event DSSRibbonEvents_MouseEnterEventHandler MouseEnter;
        event DSSRibbonEvents_MouseExitEventHandler MouseExit;
        event DSSRibbonEvents_OLEStartDragEventHandler OLEStartDrag;
        event DSSRibbonEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        event DSSRibbonEvents_OLESetDataEventHandler OLESetData;
        event DSSRibbonEvents_OLECompleteDragEventHandler OLECompleteDrag;
        event DSSRibbonEvents_OLEDragOverEventHandler OLEDragOver;
        event DSSRibbonEvents_OLEDragDropEventHandler OLEDragDrop;
        event DSSRibbonEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    // The command provider subscribes through add_/remove_ methods; these events hand on to them.
    internal sealed partial class DSSCommandEvents_EventProvider
    {
        /// <summary>
        /// Each event is implemented explicitly, so it can be reached only through a
        /// DSSCommandEvents_Event reference. Each accessor passes the caller's delegate unchanged
        /// to the add_ or remove_ method of the same event name, and a null handler, or one never
        /// added, is forwarded just the same; how it is treated is up to those methods.
        /// </summary>
        event DSSCommandEvents_ClickEventHandler DSSCommandEvents_Event.Click { add { add_Click(value); } remove { remove_Click(value); } }
        event DSSCommandEvents_KeyDownEventHandler DSSCommandEvents_Event.KeyDown { add { add_KeyDown(value); } remove { remove_KeyDown(value); } }
        event DSSCommandEvents_KeyPressEventHandler DSSCommandEvents_Event.KeyPress { add { add_KeyPress(value); } remove { remove_KeyPress(value); } }
        event DSSCommandEvents_KeyUpEventHandler DSSCommandEvents_Event.KeyUp { add { add_KeyUp(value); } remove { remove_KeyUp(value); } }
        event DSSCommandEvents_MouseDownEventHandler DSSCommandEvents_Event.MouseDown { add { add_MouseDown(value); } remove { remove_MouseDown(value); } }
        event DSSCommandEvents_MouseMoveEventHandler DSSCommandEvents_Event.MouseMove { add { add_MouseMove(value); } remove { remove_MouseMove(value); } }
        event DSSCommandEvents_MouseUpEventHandler DSSCommandEvents_Event.MouseUp { add { add_MouseUp(value); } remove { remove_MouseUp(value); } }
        event DSSCommandEvents_MarqueeCycleBeginEventHandler DSSCommandEvents_Event.MarqueeCycleBegin { add { add_MarqueeCycleBegin(value); } remove { remove_MarqueeCycleBegin(value); } }
        event DSSCommandEvents_MarqueeCycleEndEventHandler DSSCommandEvents_Event.MarqueeCycleEnd { add { add_MarqueeCycleEnd(value); } remove { remove_MarqueeCycleEnd(value); } }
        event DSSCommandEvents_MouseEnterEventHandler DSSCommandEvents_Event.MouseEnter { add { add_MouseEnter(value); } remove { remove_MouseEnter(value); } }
        event DSSCommandEvents_MouseExitEventHandler DSSCommandEvents_Event.MouseExit { add { add_MouseExit(value); } remove { remove_MouseExit(value); } }
        event DSSCommandEvents_OLEStartDragEventHandler DSSCommandEvents_Event.OLEStartDrag { add { add_OLEStartDrag(value); } remove { remove_OLEStartDrag(value); } }
        event DSSCommandEvents_OLEGiveFeedbackEventHandler DSSCommandEvents_Event.OLEGiveFeedback { add { add_OLEGiveFeedback(value); } remove { remove_OLEGiveFeedback(value); } }
        event DSSCommandEvents_OLESetDataEventHandler DSSCommandEvents_Event.OLESetData { add { add_OLESetData(value); } remove { remove_OLESetData(value); } }
        event DSSCommandEvents_OLECompleteDragEventHandler DSSCommandEvents_Event.OLECompleteDrag { add { add_OLECompleteDrag(value); } remove { remove_OLECompleteDrag(value); } }
        event DSSCommandEvents_OLEDragOverEventHandler DSSCommandEvents_Event.OLEDragOver { add { add_OLEDragOver(value); } remove { remove_OLEDragOver(value); } }
        event DSSCommandEvents_OLEDragDropEventHandler DSSCommandEvents_Event.OLEDragDrop { add { add_OLEDragDrop(value); } remove { remove_OLEDragDrop(value); } }
        /// <summary>
        /// PictureFrameChanged ends the list here as in the interface, so the forwards cover all
        /// eighteen DSSCommandEvents_Event events.
        /// </summary>
        event DSSCommandEvents_PictureFrameChangedEventHandler DSSCommandEvents_Event.PictureFrameChanged { add { add_PictureFrameChanged(value); } remove { remove_PictureFrameChanged(value); } }
    }

    public partial class SSFrameClass
    {
        /// <summary>
        /// The extern events have no body in C#; because the class is COM-imported, the runtime
        /// supplies their add and remove accessors. They match DSSFrameEvents_Event one for one by
        /// name, delegate type and order, and because they are virtual a derived class can override
        /// them.
        /// </summary>
        public virtual extern event DSSFrameEvents_ClickEventHandler Click;
        public virtual extern event DSSFrameEvents_MouseDownEventHandler MouseDown;
        public virtual extern event DSSFrameEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event DSSFrameEvents_MouseUpEventHandler MouseUp;
        public virtual extern event DSSFrameEvents_DblClickEventHandler DblClick;
        public virtual extern event DSSFrameEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        public virtual extern event DSSFrameEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        public virtual extern event DSSFrameEvents_MouseEnterEventHandler MouseEnter;
        public virtual extern event DSSFrameEvents_MouseExitEventHandler MouseExit;
        public virtual extern event DSSFrameEvents_OLEStartDragEventHandler OLEStartDrag;
        public virtual extern event DSSFrameEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        public virtual extern event DSSFrameEvents_OLESetDataEventHandler OLESetData;
        public virtual extern event DSSFrameEvents_OLECompleteDragEventHandler OLECompleteDrag;
        public virtual extern event DSSFrameEvents_OLEDragOverEventHandler OLEDragOver;
        public virtual extern event DSSFrameEvents_OLEDragDropEventHandler OLEDragDrop;
        public virtual extern event DSSFrameEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    public partial class SSCommandClass
    {
        /// <summary>
        /// SSCommandClass mirrors all eighteen DSSCommandEvents_Event events in the same way and in
        /// the same order, key events included.
        /// </summary>
        public virtual extern event DSSCommandEvents_ClickEventHandler Click;
        public virtual extern event DSSCommandEvents_KeyDownEventHandler KeyDown;
        public virtual extern event DSSCommandEvents_KeyPressEventHandler KeyPress;
        public virtual extern event DSSCommandEvents_KeyUpEventHandler KeyUp;
        public virtual extern event DSSCommandEvents_MouseDownEventHandler MouseDown;
        public virtual extern event DSSCommandEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event DSSCommandEvents_MouseUpEventHandler MouseUp;
        public virtual extern event DSSCommandEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        public virtual extern event DSSCommandEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        public virtual extern event DSSCommandEvents_MouseEnterEventHandler MouseEnter;
        public virtual extern event DSSCommandEvents_MouseExitEventHandler MouseExit;
        public virtual extern event DSSCommandEvents_OLEStartDragEventHandler OLEStartDrag;
        public virtual extern event DSSCommandEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        public virtual extern event DSSCommandEvents_OLESetDataEventHandler OLESetData;
        public virtual extern event DSSCommandEvents_OLECompleteDragEventHandler OLECompleteDrag;
        public virtual extern event DSSCommandEvents_OLEDragOverEventHandler OLEDragOver;
        public virtual extern event DSSCommandEvents_OLEDragDropEventHandler OLEDragDrop;
        public virtual extern event DSSCommandEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }

    public partial class SSRibbonClass
    {
        /// <summary>
        /// SSRibbonClass mirrors the fifteen DSSRibbonEvents_Event events in the same way.
        /// </summary>
        public virtual extern event DSSRibbonEvents_ClickEventHandler Click;
        public virtual extern event DSSRibbonEvents_MouseDownEventHandler MouseDown;
        public virtual extern event DSSRibbonEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event DSSRibbonEvents_MouseUpEventHandler MouseUp;
        public virtual extern event DSSRibbonEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin;
        public virtual extern event DSSRibbonEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd;
        public virtual extern event DSSRibbonEvents_MouseEnterEventHandler MouseEnter;
        public virtual extern event DSSRibbonEvents_MouseExitEventHandler MouseExit;
        public virtual extern event DSSRibbonEvents_OLEStartDragEventHandler OLEStartDrag;
        public virtual extern event DSSRibbonEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback;
        public virtual extern event DSSRibbonEvents_OLESetDataEventHandler OLESetData;
        public virtual extern event DSSRibbonEvents_OLECompleteDragEventHandler OLECompleteDrag;
        public virtual extern event DSSRibbonEvents_OLEDragOverEventHandler OLEDragOver;
        public virtual extern event DSSRibbonEvents_OLEDragDropEventHandler OLEDragDrop;
        public virtual extern event DSSRibbonEvents_PictureFrameChangedEventHandler PictureFrameChanged;
    }
}
