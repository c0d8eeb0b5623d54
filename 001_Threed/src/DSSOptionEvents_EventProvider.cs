/*
 * Connects a COM object's outgoing event interface to .NET events. The constructor stores the
 * source object as a connection-point container, and the first handler added to any event looks up
 * the single connection point through Init. Every add creates a new sink helper, advises it on
 * that connection point, and keeps it in one list shared by all the events, holding its cookie and
 * the one delegate it carries. Every remove finds the first helper of that event kind holding an
 * equal delegate, unadvises its cookie and drops it. When the last helper goes, the connection
 * point is released and both fields are cleared so a later add starts over; all accessors lock on
 * the instance itself.
 */
namespace Threed
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal sealed partial class DSSOptionEvents_EventProvider : DSSOptionEvents_Event, IDisposable
    {
        /// <summary>
        /// The source object viewed as a connection-point container. It is set once by the
        /// constructor and read only by Init, so it stays in place across any number of connect and
        /// disconnect cycles.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One list for helpers of every event kind, not one list per event. It is null until the
        /// first add runs Init and is set back to null when the last helper is removed. Each entry
        /// is a sink helper with exactly one delegate field set, by the accessor that created it.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected. Every add checks it to decide whether Init must run first, and
        /// the last remove releases the COM reference and resets it to null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for one event interface and starts an empty helper list.
        /// FindConnectionPoint on the ComTypes interface returns no status, so a failure surfaces
        /// as an exception. The throw happens before either field is assigned, so m_ConnectionPoint
        /// stays null and the next add tries the lookup again.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The interface identifier comes from a fixed 16-byte array. The container must
            // support a connection point for this exact IID, or the lookup fails.
            Guid guid = new Guid(new byte[] { 0x20, 0x4d, 0x7e, 0xc1, 0x5c, 0x49, 0x51, 0x4a, 0xbb, 0x6a, 0xd7, 0x4d, 0x15, 0xc6, 100, 0xeb });
            // The guid is passed by ref only because the interop signature requires it; the method
            // looks it up and does not change it.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
            this.m_ConnectionPoint = pCP;
            // The list is created here, next to the connection point, rather than in the
            // constructor. The two are therefore created together and cleared together by the last
            // remove.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each handler added here gets its own sink and its own COM connection. Three Click
        /// handlers therefore mean three cookies on the same connection point, and the source calls
        /// each sink in turn.
        /// </summary>
        public event DSSOptionEvents_ClickEventHandler Click
        {
            add
            {
                // Locking on the provider itself serializes this accessor with every other add and
                // remove. Two first subscribers therefore cannot both run Init and overwrite each
                // other's connection point or list.
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // Advise hands the new sink to the COM source and returns the cookie that
                    // identifies this one connection. If it throws, the finally block still
                    // releases the lock and the helper is never added to the list.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // The helper joins the list only after both its cookie and its delegate are
                    // set. A later remove can then always match it by delegate and disconnect it
                    // by cookie.
                    helper.m_ClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // count covers helpers of every event kind, not only Click helpers. The
                        // loop stops at the first match, so the index shift caused by RemoveAt
                        // never affects a later step.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Matching uses delegate equality, which compares target and method.
                            // If the same handler was added twice, only the first matching helper
                            // is removed and the other stays connected. A handler that was never
                            // added leaves everything untouched.
                            if ((helper.m_ClickDelegate != null) && helper.m_ClickDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count <= 1 means this helper was the only one left of any kind.
                                // Example: with one Click and one KeyDown handler, count is 2 when
                                // Click is removed, so the connection stays. Removing KeyDown next
                                // sees count 1 and tears it down.
                                if (count <= 1)
                                {
                                    // Releasing the wrapper drops this provider's reference to the
                                    // COM connection point at once instead of at garbage
                                    // collection. The IsComObject check avoids the
                                    // ArgumentException that ReleaseComObject raises for a non-COM
                                    // object.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Clearing both fields returns the provider to its starting
                                    // state. Any remove before the next add finds a null list and
                                    // does nothing, and the next add on any event goes through
                                    // Init again.
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Works the same way as Click but fills the helper's KeyDown field; every other delegate
        /// field on that helper stays null.
        /// </summary>
        public event DSSOptionEvents_KeyDownEventHandler KeyDown
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // Init runs here if KeyDown is the first event subscribed since
                        // construction, or since the last remove emptied the shared list.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // The returned cookie is the only handle Unadvise accepts later. It is kept on
                    // the helper itself rather than in a separate table, so losing the helper
                    // means losing the way to disconnect it.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_KeyDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Only helpers created by the KeyDown accessor have this field set. A
                            // Click helper wrapping the very same delegate is therefore never
                            // matched or removed here.
                            if ((helper.m_KeyDownDelegate != null) && helper.m_KeyDownDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The test uses count from before RemoveAt. With two KeyDown
                                // handlers, removing one sees count 2 and keeps the connection
                                // point; only the final removal sees 1.
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same subscribe-per-sink scheme, storing the handler in the helper's KeyPress field.
        /// </summary>
        public event DSSOptionEvents_KeyPressEventHandler KeyPress
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // If this is the second handler overall, Advise attaches a second sink to the
                    // same connection point and the shared list grows from one entry to two.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_KeyPressDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // If the list is empty but not null, count is 0 and the loop body never
                        // runs, so nothing is unadvised.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // A null value never matches, because Equals on a stored delegate
                            // returns false for null, so removing null leaves the list and the
                            // connection as they are.
                            if ((helper.m_KeyPressDelegate != null) && helper.m_KeyPressDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Reached only when this KeyPress helper was the last entry of
                                    // any kind, so no other sink is still using the connection
                                    // point being released.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme again, using the KeyUp field of the helper.
        /// </summary>
        public event DSSOptionEvents_KeyUpEventHandler KeyUp
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // The null check and Init sit inside the lock. A concurrent add on another
                        // event cannot observe the connection point set while the list is still
                        // null.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // Each call creates a new connection even if an identical KeyUp handler is
                    // already attached; adding the same handler twice gives two sinks and the
                    // handler runs once per sink.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_KeyUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // The null check on the field comes first, so helpers of other kinds
                            // are skipped without calling Equals on a null reference.
                            if ((helper.m_KeyUpDelegate != null) && helper.m_KeyUpDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // The helper is already out of the list when Unadvise is called,
                                // so the source is told to stop calling a sink the provider no
                                // longer tracks.
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MouseDown field.
        /// </summary>
        public event DSSOptionEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // Advise runs while the lock is held. Any add or remove on this provider from
                    // another thread waits until the connection and the list entry are both in
                    // place.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MouseDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Example: the list holds [Click, MouseDown, KeyUp] helpers, so count is
                        // 3. Removing the MouseDown handler matches at i = 1, removes it and
                        // leaves two entries with the connection intact.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Helpers before the match are passed over because their MouseDown
                            // field is null, not because their delegate differs.
                            if ((helper.m_MouseDownDelegate != null) && helper.m_MouseDownDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    // This break and the one after the block both end the search
                                    // after the first match; only one helper is ever removed per
                                    // call.
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MouseMove field.
        /// </summary>
        public event DSSOptionEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // After a full teardown, this call sets up the connection point and list
                        // again, so MouseMove works after other handlers have all been removed.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // Only this field is set, so when the source raises any other event this sink
                    // has no delegate for it.
                    helper.m_MouseMoveDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // count is read once. Removal inside the loop is followed by a break, so
                        // the loop never reaches an index beyond the shortened list.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_MouseMoveDelegate != null) && helper.m_MouseMoveDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // The connection point reference is released here and nowhere
                                    // else in the code shown, so it stays alive as long as any
                                    // sink of any kind remains.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MouseUp field.
        /// </summary>
        public event DSSOptionEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // Advise receives the helper object directly as the sink; the provider's only
                    // link to the COM connection is the cookie written onto it next.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MouseUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Example: [MouseUp A, MouseUp B] with B removed. i = 0 fails the Equals
                        // test, i = 1 matches, and count 2 keeps the connection open for A.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Comparison is by value equality, so a newly built delegate for the
                            // same target and method still matches the one that was added.
                            if ((helper.m_MouseUpDelegate != null) && helper.m_MouseUpDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // When the single remaining helper is MouseUp A, removing it sees
                                // count 1, releases the connection point and nulls the list.
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the DblClick field.
        /// </summary>
        public event DSSOptionEvents_DblClickEventHandler DblClick
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // The same Init is shared by every event, so DblClick subscribes through
                        // the very connection point that Click and the key events use.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // A failing Advise leaves the list unchanged. If Init just ran, the connection
                    // point and an empty list stay in place for the next add.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_DblClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // When the list is null, the outer check skips the loop, so removing
                        // DblClick before any add does nothing.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_DblClickDelegate != null) && helper.m_DblClickDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Teardown depends on the total number of helpers, not on how many
                                // DblClick handlers remain.
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MarqueeCycleBegin field.
        /// </summary>
        public event DSSOptionEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // Connection setup is lazy: constructing the provider and never
                        // subscribing means no COM lookup or Advise ever happens.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    // The helper carries the MarqueeCycleBegin delegate only, so a handler for the
                    // matching End event needs its own add and its own sink.
                    helper.m_MarqueeCycleBeginDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Only a MarqueeCycleBegin helper can match, even if the same delegate
                            // object was also added to MarqueeCycleEnd.
                            if ((helper.m_MarqueeCycleBeginDelegate != null) && helper.m_MarqueeCycleBeginDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MarqueeCycleEnd field.
        /// </summary>
        public event DSSOptionEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    // The cookie is stored before the helper is listed. A remove that runs after
                    // this accessor leaves the lock always finds a usable cookie.
                    helper.m_dwCookie = cookie;
                    helper.m_MarqueeCycleEndDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // If Begin and End each hold one helper, removing End sees count 2 and
                            // keeps the connection point for the Begin sink.
                            if ((helper.m_MarqueeCycleEndDelegate != null) && helper.m_MarqueeCycleEndDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // With the last helper gone, the release and the nulling below
                                    // happen under the same lock, so no add can slip in between
                                    // and use a released connection point.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MouseEnter field.
        /// </summary>
        public event DSSOptionEvents_MouseEnterEventHandler MouseEnter
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    // Cookie and delegate live on the same helper, tying this handler to exactly
                    // one COM connection.
                    helper.m_dwCookie = cookie;
                    helper.m_MouseEnterDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // count is fixed before iteration and the first match ends the loop, so at
                        // most one Unadvise call happens per remove.
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_MouseEnterDelegate != null) && helper.m_MouseEnterDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // The cast-free IsComObject test lets the release step handle
                                    // both a runtime wrapper and any non-COM connection point
                                    // object without throwing.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the MouseExit field.
        /// </summary>
        public event DSSOptionEvents_MouseExitEventHandler MouseExit
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // Any event's add can be the one that runs Init. MouseExit added first
                        // sets up the connection for every event added after it.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_MouseExitDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Only the MouseExit field is compared; a MouseEnter helper wrapping
                            // the same handler is left alone.
                            if ((helper.m_MouseExitDelegate != null) && helper.m_MouseExitDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // After this, m_aEventSinkHelpers is null. The outer null
                                    // check in every remove accessor then skips work until an add
                                    // rebuilds the list.
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the OLEStartDrag field.
        /// </summary>
        public event DSSOptionEvents_OLEStartDragEventHandler OLEStartDrag
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // Advise and the lock together mean the helper is either fully connected and
                    // listed or, on an exception, neither.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OLEStartDragDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Example: two OLEStartDrag helpers, X first, then Y, both wrapping
                            // equal delegates. Removing that handler disconnects only X, the first
                            // in list order, and Y keeps receiving calls.
                            if ((helper.m_OLEStartDragDelegate != null) && helper.m_OLEStartDragDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the OLEGiveFeedback field.
        /// </summary>
        public event DSSOptionEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // Every handler is a separate sink on the one connection point, so the cost of
                    // each source call grows with the number of handlers attached.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OLEGiveFeedbackDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OLEGiveFeedbackDelegate != null) && helper.m_OLEGiveFeedbackDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The check counts all helpers. An OLEGiveFeedback removal while
                                // other drag handlers remain keeps the connection open.
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the OLESetData field.
        /// </summary>
        public event DSSOptionEvents_OLESetDataEventHandler OLESetData
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // The out parameter is pre-set to 0 only to satisfy definite assignment;
                    // Advise overwrites it.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OLESetDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // If no OLESetData helper holds an equal delegate, the loop runs to
                            // count and exits with the list and connection unchanged.
                            if ((helper.m_OLESetDataDelegate != null) && helper.m_OLESetDataDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the OLECompleteDrag field.
        /// </summary>
        public event DSSOptionEvents_OLECompleteDragEventHandler OLECompleteDrag
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        // Init creates a new list each time it runs. It is reached only while
                        // m_ConnectionPoint is null, which is after construction or after the list
                        // was nulled, so no live helpers are discarded.
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OLECompleteDragDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OLECompleteDragDelegate != null) && helper.m_OLECompleteDragDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // After the last removal the reference is released, and
                                    // m_ConnectionPoint is set to null before anything else can
                                    // use it.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the OLEDragOver field.
        /// </summary>
        public event DSSOptionEvents_OLEDragOverEventHandler OLEDragOver
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    // The helper keeps its cookie for the whole time it is listed; nothing else in
                    // this class changes it after this assignment.
                    helper.m_dwCookie = cookie;
                    helper.m_OLEDragOverDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // The stored field must be non-null and equal to value. Helpers of
                            // other kinds and handlers that were never added fall through.
                            if ((helper.m_OLEDragOverDelegate != null) && helper.m_OLEDragOverDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the OLEDragDrop field.
        /// </summary>
        public event DSSOptionEvents_OLEDragDropEventHandler OLEDragDrop
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // As with the other events, this handler gets its own connection. Removing it
                    // later unadvises only this cookie and leaves sinks for other events
                    // connected.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_OLEDragDropDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            if ((helper.m_OLEDragDropDelegate != null) && helper.m_OLEDragDropDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: OLEDragOver and OLEDragDrop handlers attached, with
                                // count 2 on removing OLEDragDrop. The connection stays until
                                // OLEDragOver is removed too.
                                if (count <= 1)
                                {
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Same scheme, storing the handler in the PictureFrameChanged field.
        /// </summary>
        public event DSSOptionEvents_PictureFrameChangedEventHandler PictureFrameChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    DSSOptionEvents_SinkHelper helper = new DSSOptionEvents_SinkHelper();
                    int cookie = 0;
                    // The sink is connected before the delegate is set on it; the helper is listed
                    // only after both steps complete.
                    this.m_ConnectionPoint.Advise(helper, out cookie);
                    helper.m_dwCookie = cookie;
                    helper.m_PictureFrameChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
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
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0;
                             i < count;
                             i++)
                        {
                            DSSOptionEvents_SinkHelper helper = (DSSOptionEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Only the first PictureFrameChanged helper with an equal delegate is
                            // removed per call. Each duplicate add needs its own remove.
                            if ((helper.m_PictureFrameChangedDelegate != null) && helper.m_PictureFrameChangedDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    // Like every event's final removal, this releases the shared
                                    // connection point only when no helper of any kind is left.
                                    if (Marshal.IsComObject(this.m_ConnectionPoint)) Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                break;
                            }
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
        /// Only stores the source; no COM call happens until the first handler is added. The cast
        /// throws InvalidCastException if objectWithEvents does not implement
        /// IConnectionPointContainer. A null argument is stored as null, and the failure appears
        /// only when Init calls FindConnectionPoint.
        /// </summary>
        public DSSOptionEvents_EventProvider(object objectWithEvents)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) objectWithEvents;
        }
        
        /// <summary>
        /// Runs the instance's finalization logic at once and then tells the runtime not to
        /// finalize again. It does not take the lock and does not itself touch the helper list or
        /// the connection point fields.
        /// </summary>
        public void Dispose()
        {
            // The method is looked up on object, but reflection invokes a virtual method on the
            // actual instance, so an override of Finalize declared for this type is the one that
            // runs.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization after the explicit call keeps the garbage collector from
            // running the same cleanup a second time.
            GC.SuppressFinalize(this);
        }
    }
}
