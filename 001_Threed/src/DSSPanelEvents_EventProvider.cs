/*
 * Turns .NET event subscriptions into COM connection-point advisories on the object passed to the
 * constructor, so COM events from that object reach managed handlers. Each add accessor lazily
 * obtains one connection point through Init, advises a fresh sink helper, and stores the returned
 * cookie, the handler and the helper in a shared list. Each remove accessor finds the earliest
 * helper holding an equal handler for its event and unadvises it by cookie. Removing the last
 * helper releases the connection point and clears both fields, so the next add starts over. All
 * accessors serialize on a lock on the provider instance.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

namespace Threed
{
    internal sealed partial class DSSPanelEvents_EventProvider : DSSPanelEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor. Init asks it for the connection point, and it is kept so
        /// that Init can repeat the lookup after the last handler has been removed and the
        /// connection point released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add, across all seventeen events declared here, in
        /// subscription order. It is null until Init runs and null again after the last removal.
        /// Remove accessors test it for null to exit early.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// A null value means the provider is not initialised. Add accessors test this field, not
        /// the list, to decide whether to call Init. The final removal sets both fields back to
        /// null together.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for one fixed outgoing interface identifier and starts an
        /// empty helper list. It is called only from add accessors, under the lock, when
        /// m_ConnectionPoint is null: on the first subscription and again after a full release. It
        /// replaces the list, so calling it while helpers are stored would drop them; the null
        /// check in the callers prevents that.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // The interface identifier passed by reference to FindConnectionPoint; the container
            // uses it to pick which outgoing interface to connect.
            Guid guid = new Guid("2d950c7e-c30b-4d2b-aeb0-ee2adfdba941");
            // The ComTypes signature turns a failure HRESULT into an exception. If the container
            // has no such connection point, the exception leaves the add accessor before the field
            // and list are assigned. m_ConnectionPoint then stays null and the next add tries Init
            // again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            // A new list each time Init runs, so helpers advised on an earlier, released
            // connection point never share a list with the current one.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each add makes its own COM advisory, so N Click handlers mean N sinks registered at the
        /// connection point, each with its own cookie.
        /// </summary>
        public event DSSPanelEvents_ClickEventHandler Click
        {
            add
            {
                // Every accessor in the class locks the same provider instance. Lazy Init, Advise
                // and the list update are therefore atomic with respect to all other adds and
                // removes on this provider.
                Monitor.Enter(this);
                try
                {
                    // Init runs here on the first subscription to any event, or after the last
                    // handler of any event was removed.
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    // A fresh helper is made per subscription, even when the same delegate is
                    // added again. Adding handler H twice yields two helpers with two cookies, and
                    // each removal of H undoes only one of them.
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Advise registers the helper with the COM source and returns the cookie
                    // needed to unregister it. If Advise throws, the helper is never stored and
                    // the finally block still releases the lock.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    // The cookie is kept on the helper because Unadvise in the remove accessor
                    // needs exactly this value.
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Only the Click field of this helper is set. Remove accessors for other
                    // events skip it, because their own delegate field on it stays null.
                    eventSinkHelper.m_ClickDelegate = value;
                    // Appended at the end, so the list keeps subscription order and removal scans
                    // from the oldest entry.
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    // Released in finally, so an exception from Init or Advise cannot leave the
                    // provider locked.
                    Monitor.Exit(this);
                }
            }
            // Removes the earliest helper whose Click delegate equals the given handler. If none
            // matches, nothing changes and no exception is raised.
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // The list is null when nothing was ever added or after the last helper was
                    // removed; removing is then a no-op.
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    // count is the size before removal. It is a valid loop bound only because the
                    // loop breaks right after its single RemoveAt.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Delegate equality compares target and method, so a new delegate built
                        // from the same instance method matches the stored one. The null test
                        // skips helpers created for other events.
                        if (eventSinkHelper.m_ClickDelegate != null && eventSinkHelper.m_ClickDelegate.Equals(value))
                        {
                            // The helper leaves the list before Unadvise runs. If Unadvise throws,
                            // the list already no longer holds it.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise uses the cookie that Advise returned for this specific
                            // helper, so only this subscriber's sink is disconnected.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Example: with Click handlers [A, B], removing A sees count 2, keeps
                            // the connection point and leaves [B]. Removing B then sees count 1
                            // and takes this branch.
                            if (count <= 1)
                            {
                                // ReleaseComObject applies only to runtime-callable wrappers and
                                // throws for a plain managed object, hence the IsComObject test.
                                // It drops the wrapper's reference to the connection point.
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                // Clearing both fields returns the provider to its constructed
                                // state. The next add calls Init and gets a new connection point
                                // and list.
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match, so one remove call undoes at most one
                            // subscription.
                            break;
                        }
                    }
                }
                finally
                {
                    // Released in finally, so a failing Unadvise or ReleaseComObject still unlocks
                    // the provider.
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same advise and unadvise scheme as Click, keyed on the helper's MouseDown field.
        /// Subscriptions to different events share one list and one connection point.
        /// </summary>
        public event DSSPanelEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Handlers for different events never share a helper; each helper carries
                    // exactly one delegate field set by its add accessor.
                    eventSinkHelper.m_MouseDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Example: list [hClick, hMouseDown]. Removing the MouseDown handler skips
                        // index 0, whose MouseDown field is null, and matches index 1. count is 2,
                        // so the connection point is kept.
                        if (eventSinkHelper.m_MouseDownDelegate != null && eventSinkHelper.m_MouseDownDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The size test counts helpers for all events, so the Click helper
                            // above keeps the connection alive after this removal.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the MouseMove field. The COM source calls each advised
        /// sink, one call per subscription.
        /// </summary>
        public event DSSPanelEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Each MouseMove handler is a separate sink at the connection point, so the
                    // source reaches it independently of the others.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    eventSinkHelper.m_MouseMoveDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // After RemoveAt, later helpers shift down one position. That is harmless
                        // because the loop exits immediately after this match.
                        if (eventSinkHelper.m_MouseMoveDelegate != null && eventSinkHelper.m_MouseMoveDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Example: one Click helper and one MouseMove helper give count 2.
                            // Removing MouseMove keeps the connection point. Only when the Click
                            // handler is also removed does the count-1 branch release it.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the MouseUp field.
        /// </summary>
        public event DSSPanelEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                // Holding the lock across the null check and Init prevents two concurrent adds
                // from both seeing a null connection point and each creating a list.
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    eventSinkHelper.m_MouseUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_MouseUpDelegate != null && eventSinkHelper.m_MouseUpDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The test uses the size before removal. It fires exactly when the
                            // helper just removed was the only one left, whatever event that
                            // helper served.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the DblClick field.
        /// </summary>
        public event DSSPanelEvents_DblClickEventHandler DblClick
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // After a full release this check sees null and reruns Init, which performs a
                    // new FindConnectionPoint on the stored container.
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    eventSinkHelper.m_DblClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // The early exit also covers a second removal of a handler after the final
                    // release has cleared the list.
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_DblClickDelegate != null && eventSinkHelper.m_DblClickDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the MarqueeCycleBegin field.
        /// </summary>
        public event DSSPanelEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Assigned after Advise returns, so the helper is already registered with the
                    // source when this field is set.
                    eventSinkHelper.m_MarqueeCycleBeginDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Only this event's field is compared. A helper holding an equal delegate
                        // under another event's field is left alone.
                        if (eventSinkHelper.m_MarqueeCycleBeginDelegate != null && eventSinkHelper.m_MarqueeCycleBeginDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the MarqueeCycleEnd field.
        /// </summary>
        public event DSSPanelEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    // The cookie comes from the connection point and is meaningful only to it;
                    // this class just stores it and hands it back to Unadvise.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    eventSinkHelper.m_MarqueeCycleEndDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_MarqueeCycleEndDelegate != null && eventSinkHelper.m_MarqueeCycleEndDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Example: three helpers for mixed events give count 3, and removing
                            // one leaves 2. The connection point survives until the removal that
                            // starts from count 1.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the MouseEnter field.
        /// </summary>
        public event DSSPanelEvents_MouseEnterEventHandler MouseEnter
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // One handler per helper means MouseEnter and MouseExit handlers from the same
                    // object are separate subscriptions with separate cookies.
                    eventSinkHelper.m_MouseEnterDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_MouseEnterDelegate != null && eventSinkHelper.m_MouseEnterDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise follows RemoveAt while the lock is still held, so no
                            // concurrent add can observe the list and connection point in a
                            // half-updated state.
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the MouseExit field.
        /// </summary>
        public event DSSPanelEvents_MouseExitEventHandler MouseExit
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // The stored delegate is what remove compares against later, so callers must
                    // unsubscribe with an equal delegate.
                    eventSinkHelper.m_MouseExitDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Duplicate handlers are removed oldest-first: after adding H twice, the
                        // first remove unadvises the earlier cookie and leaves the later helper.
                        if (eventSinkHelper.m_MouseExitDelegate != null && eventSinkHelper.m_MouseExitDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the OLEStartDrag field.
        /// </summary>
        public event DSSPanelEvents_OLEStartDragEventHandler OLEStartDrag
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    // The helper object itself is passed as the sink, so the connection point
                    // holds a reference to it until Unadvise.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    eventSinkHelper.m_OLEStartDragDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // A handler added only to another event never matches here, because this
                        // helper field is null on those helpers.
                        if (eventSinkHelper.m_OLEStartDragDelegate != null && eventSinkHelper.m_OLEStartDragDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the OLEGiveFeedback field.
        /// </summary>
        public event DSSPanelEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Setting the field on the helper is what ties this subscription to
                    // OLEGiveFeedback and no other event.
                    eventSinkHelper.m_OLEGiveFeedbackDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_OLEGiveFeedbackDelegate != null && eventSinkHelper.m_OLEGiveFeedbackDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Example: a single OLEGiveFeedback handler and nothing else gives
                            // count 1. Removing it releases the connection point and clears the
                            // list.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the OLESetData field.
        /// </summary>
        public event DSSPanelEvents_OLESetDataEventHandler OLESetData
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    // If Init just ran, this is the first Advise on the new connection point.
                    // Otherwise it is added to the existing advisories.
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    eventSinkHelper.m_OLESetDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_OLESetDataDelegate != null && eventSinkHelper.m_OLESetDataDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Because the check is per remove call, adding one more handler of any
                            // event before this removal keeps the connection point alive.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the OLECompleteDrag field.
        /// </summary>
        public event DSSPanelEvents_OLECompleteDragEventHandler OLECompleteDrag
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Stored after Advise, then the helper is appended, so a helper is only listed
                    // once its cookie is known.
                    eventSinkHelper.m_OLECompleteDragDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_OLECompleteDragDelegate != null && eventSinkHelper.m_OLECompleteDragDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Releasing here happens under the lock, so an add waiting on it will
                            // see a null connection point and call Init.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the OLEDragOver field.
        /// </summary>
        public event DSSPanelEvents_OLEDragOverEventHandler OLEDragOver
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Each OLEDragOver subscriber gets its own sink registration at the connection
                    // point.
                    eventSinkHelper.m_OLEDragOverDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // A null handler never matches, because equality is tested only on
                        // non-null stored delegates, so removing null changes nothing.
                        if (eventSinkHelper.m_OLEDragOverDelegate != null && eventSinkHelper.m_OLEDragOverDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the OLEDragDrop field.
        /// </summary>
        public event DSSPanelEvents_OLEDragDropEventHandler OLEDragDrop
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // The handler is kept on the helper rather than combined into a multicast
                    // field, so each subscription can be unadvised on its own.
                    eventSinkHelper.m_OLEDragDropDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_OLEDragDropDelegate != null && eventSinkHelper.m_OLEDragDropDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // The count-1 branch also nulls the list, so a following remove for
                            // any event returns at the early null check.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the Resize field.
        /// </summary>
        public event DSSPanelEvents_ResizeEventHandler Resize
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // Only the Resize field is set, so Resize removals find this helper and other
                    // events' removals pass over it.
                    eventSinkHelper.m_ResizeDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_ResizeDelegate != null && eventSinkHelper.m_ResizeDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // Example: list [hClick, hResize]. Removing the Resize handler matches
                            // at index 1 with count 2, so only that cookie is unadvised and
                            // [hClick] remains.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as Click, keyed on the PictureFrameChanged field.
        /// </summary>
        public event DSSPanelEvents_PictureFrameChangedEventHandler PictureFrameChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                        this.Init();
                    DSSPanelEvents_SinkHelper eventSinkHelper = new DSSPanelEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(eventSinkHelper, out pdwCookie);
                    eventSinkHelper.m_dwCookie = pdwCookie;
                    // This is the last event declared. Every event's helpers live in the same list
                    // and are counted together for the release decision.
                    eventSinkHelper.m_PictureFrameChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(eventSinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers == null)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; ++index)
                    {
                        DSSPanelEvents_SinkHelper eventSinkHelper = (DSSPanelEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if (eventSinkHelper.m_PictureFrameChangedDelegate != null && eventSinkHelper.m_PictureFrameChangedDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                            // When this was the final helper of any kind, the connection point is
                            // released here just as in every other remove accessor.
                            if (count <= 1)
                            {
                                if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The cast queries the object for IConnectionPointContainer and throws
        /// InvalidCastException at construction if it is not supported. No connection point is
        /// looked up until the first add.
        /// </summary>
        public DSSPanelEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Calls the Finalize method declared on System.Object through reflection on this instance,
        /// then tells the garbage collector not to finalize it again. Dispose touches none of the
        /// fields itself.
        /// </summary>
        public void Dispose()
        {
            // NonPublic is required because Finalize is protected. Reflection invocation of this
            // virtual method dispatches to the most-derived override for the instance, and it
            // takes no arguments, hence null.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Comes after the call, so the collector will not run the finalizer a second time once
            // Dispose has run it.
            GC.SuppressFinalize(this);
        }
    }
}
