/*
 * Connects .NET handlers to a COM object's events through the COM connection-point mechanism. The
 * constructor stores the object as an IConnectionPointContainer, and nothing is connected until
 * the first handler is added for any event. Init then looks up one connection point and creates
 * the helper list that every event shares. Each add registers a new DSSRibbonEvents_SinkHelper
 * with Advise and keeps it in the list. Each remove finds a matching helper, unregisters it with
 * Unadvise and, once the list would be empty, releases the connection point so the next add runs
 * Init again. All accessors lock on the instance, so the connection point and the list only change
 * under that lock.
 */
namespace Threed {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event provider for Events interface
    /// </summary>
    internal sealed partial class DSSRibbonEvents_EventProvider : DSSRibbonEvents_Event, System.IDisposable {
        
        /// <summary>
        /// The COM object cast in the constructor. It stays set for the provider's lifetime and is
        /// the only way back to a connection point after one has been released.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Sink helpers currently advised, one per handler added, shared by all fifteen events. It
        /// is null before the first add and again after the last helper is removed, and it is
        /// always null or non-null together with m_ConnectionPoint.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point found by Init. Every accessor that needs a connection checks it for
        /// null, and the last successful remove releases and clears it.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from add accessors while m_ConnectionPoint is null, and always under the
        /// instance lock. If FindConnectionPoint throws, neither field is assigned, so the provider
        /// stays unconnected and the next add tries again.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;
            // Identifier of the event interface whose connection point is requested. The
            // Guid(byte[]) constructor requires exactly 16 bytes.
            System.Guid g = new System.Guid(new byte[] {139, 114, 82, 35, 101, 1, 128, 68, 178, 38, 80, 137, 49, 132, 180, 217});
            // Asks the container for the connection point matching that identifier. The result is
            // copied into the field on the next line.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            this.m_ConnectionPoint = pCP;
            // A fresh, empty list, because removing the last handler set the previous list to
            // null.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each handler added here gets its own helper and its own Advise cookie. Adding the same
        /// delegate twice therefore yields two registrations, and each remove undoes only one of
        /// them.
        /// </summary>
        public event DSSRibbonEvents_ClickEventHandler Click {
            // Connects on demand, creates a helper, registers it, then records the handler and
            // keeps the helper for later removal.
            add {
                // Locks on the instance, the same object every other accessor locks. Concurrent
                // adds and removes cannot interleave their changes to the list or the connection
                // point.
                System.Threading.Monitor.Enter(this);
                try {
                    // Null either before the first add or after the last remove released the
                    // connection point. In both cases Init re-creates both fields.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // A new sink object per handler, so each handler can be unregistered on its
                    // own by its cookie.
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Advise registers the helper as an event sink and writes the cookie straight
                    // into the helper's field. Remove passes that cookie to Unadvise. If Advise
                    // throws, the helper is never added to the list.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    // The handler is stored after Advise returns, so for that short span the
                    // registered sink has no Click handler.
                    eventSinkHelper.m_ClickDelegate = value;
                    // Keeping the helper in the list is what lets remove find the cookie again. A
                    // helper that is not in the list can never be unadvised.
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    // Runs whether or not Advise or Init threw, so the lock is never left held.
                    System.Threading.Monitor.Exit(this);
                }
            }
            // Removes at most one registration: the first helper in list order whose Click handler
            // equals value. Passing null or a handler that was never added changes nothing.
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    // Null when nothing has been added yet or the last handler was already
                    // removed. Remove is then a no-op.
                    if ((this.m_aEventSinkHelpers != null)) {
                        // The count is taken once, before the loop. That is safe only because
                        // every path that removes an item also breaks out of the loop at once.
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        // Walks helpers from every event, because the list is shared. Helpers
                        // added for other events have no Click handler and are skipped by the null
                        // test.
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Delegate equality compares target and method. A newly created
                            // delegate for the same method on the same object therefore matches
                            // the one that was added.
                            if (((eventSinkHelper.m_ClickDelegate != null) 
                                        && eventSinkHelper.m_ClickDelegate.Equals(value))) {
                                // Removed from the list before Unadvise. If Unadvise throws, the
                                // helper is already gone and will not be found again.
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                // The cookie saved by Advise in add identifies exactly this sink
                                // to the connection point.
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Uses the count from before removal. For example, with helpers
                                // [Click A, MouseDown B], removing A sees 2 and keeps the
                                // connection for B. Removing B later sees 1 and falls through to
                                // release.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Reached only when the removed helper was the last one in the
                                // list. The IsComObject guard is there because ReleaseComObject
                                // throws ArgumentException for objects that are not COM wrappers.
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing both fields returns the provider to its unconnected
                                // state. The next add of any event runs Init again.
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                // Required even here, since the list is now null and the next loop
                                // iteration would dereference it.
                                break;
                            }
                        }
                    }
                }
                finally {
                    // Releases the lock even when Unadvise or ReleaseComObject throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Follows the same pattern as Click, but uses the helper's MouseDown slot. Click and
        /// MouseDown handlers share one connection point and one helper list.
        /// </summary>
        public event DSSRibbonEvents_MouseDownEventHandler MouseDown {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Each MouseDown handler is advised separately. Three MouseDown handlers mean
                    // three sinks on the connection point, each with its own cookie.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    // Only the MouseDown slot is filled. Remove tells helpers apart by that slot,
                    // not by which event was used to add them.
                    eventSinkHelper.m_MouseDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Helpers whose MouseDown slot is empty, such as those added for
                            // Click, are passed over. Only a helper holding an equal MouseDown
                            // handler is removed.
                            if (((eventSinkHelper.m_MouseDownDelegate != null) 
                                        && eventSinkHelper.m_MouseDownDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // With helpers [MouseDown A, MouseDown A], removing A takes out
                                // index 0, sees a count of 2 and stops. The second registration of
                                // A is still advised.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Runs when the list held only this helper, so no other event
                                // still needs the connection point.
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// MouseMove uses the shared connection point and helper list under the same lock as every
        /// other event.
        /// </summary>
        public event DSSRibbonEvents_MouseMoveEventHandler MouseMove {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // The out argument targets the new helper's field directly, so the cookie is
                    // attached to the sink it belongs to.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_MouseMoveDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // The search stops at the first equal MouseMove handler. A later
                            // duplicate stays registered until another remove.
                            if (((eventSinkHelper.m_MouseMoveDelegate != null) 
                                        && eventSinkHelper.m_MouseMoveDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // The count here includes helpers for every event, so removing the
                                // last MouseMove handler keeps the connection while any other
                                // handler remains.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing the connection point is what makes the next add, of any
                                // event, call Init again.
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// MouseUp subscriptions follow the same add and remove rules as Click.
        /// </summary>
        public event DSSRibbonEvents_MouseUpEventHandler MouseUp {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Advise is called before the handler is stored and before the helper is
                    // listed. If Advise fails, nothing is stored and the list is unchanged.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_MouseUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Matches by the MouseUp slot alone. A delegate that is also held in
                            // another helper's Click slot is not affected.
                            if (((eventSinkHelper.m_MouseUpDelegate != null) 
                                        && eventSinkHelper.m_MouseUpDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Example: with helpers [Click X, MouseUp Y, MouseUp Y], removing
                                // Y sees a count of 3, removes index 1, unadvises it and stops.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// MarqueeCycleBegin handlers are advised and kept like all the others. Each one adds one
        /// helper to the shared list.
        /// </summary>
        public event DSSRibbonEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // If the connection point was just created by Init, this is its first Advise
                    // call.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_MarqueeCycleBeginDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // As with every event, only the slot for this event is compared, so
                            // helpers for other events are not removed by mistake.
                            if (((eventSinkHelper.m_MarqueeCycleBeginDelegate != null) 
                                        && eventSinkHelper.m_MarqueeCycleBeginDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Releases the wrapper for the connection point only. The
                                // container from the constructor is kept, so later adds can find
                                // the connection point again.
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// MarqueeCycleEnd follows the same lazy connect, one-helper-per-handler scheme.
        /// </summary>
        public event DSSRibbonEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    // Stored in the MarqueeCycleEnd slot, which is the only slot this event's
                    // remove ever inspects.
                    eventSinkHelper.m_MarqueeCycleEndDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            if (((eventSinkHelper.m_MarqueeCycleEndDelegate != null) 
                                        && eventSinkHelper.m_MarqueeCycleEndDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Stops after one removal, because the loop bound was captured
                                // before RemoveAt shifted the remaining items down.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// MouseEnter handlers share the lock, the connection point and the helper list with every
        /// other event on this provider.
        /// </summary>
        public event DSSRibbonEvents_MouseEnterEventHandler MouseEnter {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // The cookie written here is the only value that can later unregister this
                    // sink.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_MouseEnterDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // A null or never-added value matches no helper, and the list and
                            // connection point are left unchanged.
                            if (((eventSinkHelper.m_MouseEnterDelegate != null) 
                                        && eventSinkHelper.m_MouseEnterDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // The list is set to null instead of cleared. Remove therefore
                                // takes its early null exit until an add creates a new list.
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// MouseExit subscriptions behave exactly like MouseEnter, including the duplicate-handler
        /// rule.
        /// </summary>
        public event DSSRibbonEvents_MouseExitEventHandler MouseExit {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Registered separately from any MouseEnter sink, even when the same object
                    // handles both events.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_MouseExitDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            if (((eventSinkHelper.m_MouseExitDelegate != null) 
                                        && eventSinkHelper.m_MouseExitDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Any other helper still in the list, for this or another event,
                                // keeps the connection point alive.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// OLEStartDrag handlers are connected on demand like every other event. The first add of
        /// any event triggers Init.
        /// </summary>
        public event DSSRibbonEvents_OLEStartDragEventHandler OLEStartDrag {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // One sink per OLEStartDrag handler. Adding a handler that is already
                    // registered produces a second, independent registration.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_OLEStartDragDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Each remove of a duplicated handler unregisters one copy, searching
                            // from the front of the list.
                            if (((eventSinkHelper.m_OLEStartDragDelegate != null) 
                                        && eventSinkHelper.m_OLEStartDragDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // The connection point is released only after its last sink was
                                // unadvised on the line above.
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// OLEGiveFeedback handlers are added and removed under the same instance lock.
        /// </summary>
        public event DSSRibbonEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    // The handler is recorded after the sink is advised, in the OLEGiveFeedback
                    // slot only.
                    eventSinkHelper.m_OLEGiveFeedbackDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            if (((eventSinkHelper.m_OLEGiveFeedbackDelegate != null) 
                                        && eventSinkHelper.m_OLEGiveFeedbackDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // With a single helper left, this check fails and the remove goes
                                // on to release and clear both fields.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// OLESetData uses the same shared state and ordering rules as every other event.
        /// </summary>
        public event DSSRibbonEvents_OLESetDataEventHandler OLESetData {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Failure in Advise propagates to the caller after the finally block releases
                    // the lock, and no helper is kept.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_OLESetDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Equality is tested only on non-null slots, so a helper from another
                            // event never matches a null value.
                            if (((eventSinkHelper.m_OLESetDataDelegate != null) 
                                        && eventSinkHelper.m_OLESetDataDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// OLECompleteDrag handlers follow the common pattern: lazy Init, per-handler Advise, and a
        /// cookie kept for Unadvise.
        /// </summary>
        public event DSSRibbonEvents_OLECompleteDragEventHandler OLECompleteDrag {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // The new helper is listed after Advise succeeds, so every helper in the list
                    // has a valid cookie.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_OLECompleteDragDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            if (((eventSinkHelper.m_OLECompleteDragDelegate != null) 
                                        && eventSinkHelper.m_OLECompleteDragDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Example: a lone OLECompleteDrag helper gives a count of 1 here,
                                // so the connection point is released and both fields become null.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// OLEDragOver subscriptions share one connection point with the other fourteen events.
        /// </summary>
        public event DSSRibbonEvents_OLEDragOverEventHandler OLEDragOver {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Each add performs its own Advise call, even when the connection point
                    // already has other sinks.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_OLEDragOverDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            if (((eventSinkHelper.m_OLEDragOverDelegate != null) 
                                        && eventSinkHelper.m_OLEDragOverDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Breaking here leaves the other helpers and the connection point
                                // untouched.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// OLEDragDrop handlers are managed exactly like OLEDragOver handlers.
        /// </summary>
        public event DSSRibbonEvents_OLEDragDropEventHandler OLEDragDrop {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // Registers the sink before its handler is set, the same order used by every
                    // add accessor.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_OLEDragDropDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Only the first helper holding an equal OLEDragDrop handler is
                            // removed.
                            if (((eventSinkHelper.m_OLEDragDropDelegate != null) 
                                        && eventSinkHelper.m_OLEDragDropDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // After this line both fields are null, the same state as a newly
                                // constructed provider.
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// PictureFrameChanged completes the set of events, and its accessors use the same lock and
        /// shared fields as the rest.
        /// </summary>
        public event DSSRibbonEvents_PictureFrameChangedEventHandler PictureFrameChanged {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    DSSRibbonEvents_SinkHelper eventSinkHelper = new DSSRibbonEvents_SinkHelper();
                    // The cookie lands in the helper's field, so remove can later unadvise exactly
                    // this sink.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out eventSinkHelper.m_dwCookie);
                    eventSinkHelper.m_PictureFrameChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperNum;
                        for (helperNum = 0; (helperNum < helperCount); helperNum = (helperNum + 1)) {
                            DSSRibbonEvents_SinkHelper eventSinkHelper = ((DSSRibbonEvents_SinkHelper)(this.m_aEventSinkHelpers[helperNum]));
                            // Slots for other events are ignored, so a PictureFrameChanged remove
                            // cannot unadvise a helper added for another event.
                            if (((eventSinkHelper.m_PictureFrameChangedDelegate != null) 
                                        && eventSinkHelper.m_PictureFrameChangedDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperNum);
                                this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Release happens only when the list held just this helper, so no
                                // other subscription loses its connection.
                                if (System.Runtime.InteropServices.Marshal.IsComObject(this.m_ConnectionPoint)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only stores the container. No COM connection is made until a handler is added.
        /// </summary>
        public DSSRibbonEvents_EventProvider(object container) : 
                base() {
            // The cast fails with InvalidCastException when container does not support
            // IConnectionPointContainer, so a bad container is reported here rather than on the
            // first add.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Disposal does not unadvise helpers itself. It only triggers the object's finalization
        /// logic early.
        /// </summary>
        public void Dispose() {
            // C# does not allow calling Finalize directly, so it is looked up on System.Object by
            // reflection and invoked on this instance.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Prevents the garbage collector from running finalization again after Dispose has
            // already triggered it.
            System.GC.SuppressFinalize(this);
        }
    }
}
