/*
 * Turns subscriptions to eighteen .NET events into COM connection-point advisories on one outgoing
 * interface of the container passed to the constructor. The first add accessor to run calls Init
 * to look up the connection point. Every add then creates a fresh sink helper, advises it to get a
 * cookie, records the cookie and the handler on that sink, and appends it to one shared list.
 * Remove accessors search that list for the first sink holding an equal handler for the same event
 * and unadvise its cookie; when that sink was the last one, they release the connection point and
 * drop the list so the next add starts over. All accessors lock on the provider instance, so only
 * one thread at a time changes the list and the connection point.
 */
namespace Threed
{
    using System;
    using System.Runtime;
    using System.Collections;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// The FHidden flag marks this type as hidden in an exported type library. One instance serves
    /// one container, and all eighteen events share one connection point, one sink list and one
    /// lock.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    internal sealed class DSSCheckEvents_EventProvider : DSSCheckEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never reassigned. Only Init reads it, to look up the
        /// connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds the currently advised sinks for every event together. It is null before the first
        /// add and again after the last sink is removed, which is how remove accessors tell that
        /// nothing is subscribed. Each entry carries its own cookie and the single handler its add
        /// accessor stored.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Add accessors treat null here as "not yet looked up" and call Init. Teardown sets it to
        /// null together with the sink list, and Init sets both, so the two fields change together.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty sink list.
        /// Callers hold the lock and call it only while m_ConnectionPoint is null, which happens on
        /// the first add or after teardown, so no advised sink is ever dropped by a second call.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tmp = null;
            // The identifier of the outgoing event interface, built from a 16-byte array; the Guid
            // constructor rejects any other length.
            Guid guid = new Guid(new byte[] {0xaa, 0x40, 0x36, 0x87, 0x03, 0xc1, 0xd5, 0x46, 0xb6, 0xc6, 0x4e, 0x95, 0xd9, 0x12, 0xe3, 0x20});
            // The result comes back through an out parameter, hence the local. For a COM
            // container, a failed lookup surfaces as an exception here, before the field or the
            // list is touched.
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out tmp);
            // Assigned only after the lookup has returned, so a lookup that throws leaves the
            // field null and the next add tries Init again.
            m_ConnectionPoint = tmp;
            // Created after the connection point is stored. This replaces nothing live: the list
            // is null at this point, either on first use or after teardown.
            m_aEventSinkHelpers = new ArrayList();
        }

        
        /// <summary>
        /// The add and remove accessors here set the pattern that every other event in this class
        /// repeats. The events differ only in which delegate field on the sink they write and
        /// compare.
        /// </summary>
        public event DSSCheckEvents_ClickEventHandler Click
        {
            add
            {
                // Locks the provider itself, the same object every accessor of every event locks.
                // A Click add therefore cannot interleave with a KeyUp remove that is tearing the
                // connection point down.
                Monitor.Enter(this);
                try
                {
                    // Lazy setup: the first subscription to any event, or the first one after the
                    // last subscription was removed, looks up the connection point here.
                    if(m_ConnectionPoint == null)
                        Init();

                    // Creates a new sink for each subscription, even when the same handler is
                    // added twice. Each sink gets its own cookie and needs its own remove.
                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // Registers the sink with the COM source. If Advise throws, the sink never
                    // reaches the list and the finally block still releases the lock, so the list
                    // holds only sinks that were advised.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    // Unadvise needs this cookie later. Keeping it on the sink lets the remove
                    // accessor find it from the handler alone.
                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_ClickDelegate = value;
                    
                    // Sinks are appended in subscription order, so remove finds the earliest
                    // matching subscription first.
                    m_aEventSinkHelpers.Add(oNewSink);
                }
                finally
                {
                    // Runs on both the normal path and the exception path, so a failed Init or
                    // Advise never leaves the provider locked.
                    Monitor.Exit(this);
                }
            }

            remove
            {
                // Takes the same lock as add, so the list cannot change while the loop below reads
                // it.
                Monitor.Enter(this);
                try
                {
                    // The list is null when nothing was ever subscribed or everything has been
                    // removed. Removing then does nothing, and so does removing a handler that was
                    // never added or a null handler.
                    if(m_aEventSinkHelpers != null)
                    {
                        // This is the count before any removal. It is both the loop bound and,
                        // further down, the test for whether the matched sink was the only one
                        // left.
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Only sinks carrying a Click handler are candidates. Delegate.Equals
                            // matches on target and method, so a new delegate built for the same
                            // method on the same object also matches.
                            if(oSink.m_ClickDelegate != null && oSink.m_ClickDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                // Detaches the sink from the COM source using the cookie that
                                // Advise returned for it.
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // cnt was read before RemoveAt, so cnt <= 1 means this sink was
                                // the only one in the list. Example: with a Click sink and a
                                // MouseMove sink, removing Click sees cnt = 2 and keeps the
                                // connection point; removing MouseMove afterwards sees cnt = 1 and
                                // tears down.
                                if(cnt <= 1)
                                {
                                    // ReleaseComObject accepts only runtime-callable wrappers and
                                    // throws for a plain managed object, hence the IsComObject
                                    // check before it.
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    // Nulling both fields returns the provider to its starting
                                    // state, so the next add of any event goes through Init again.
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match, so each call removes only one
                                // subscription. Continuing the loop would read indices that
                                // RemoveAt has shifted, against a cnt that is now stale.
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
        /// Follows the same flow as Click, but stores and matches the sink's KeyDown delegate
        /// field.
        /// </summary>
        public event DSSCheckEvents_KeyDownEventHandler KeyDown
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // Example: if Click was added and then removed, teardown released and nulled
                    // the connection point, so this KeyDown add looks it up again before advising.
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // Advise runs while the lock is held, so two threads adding KeyDown at once
                    // are advised and listed one after the other.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_KeyDownDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Example: adding handler h to KeyDown twice gives two sinks. The
                            // first remove of h unadvises the earlier sink with cnt = 2 and keeps
                            // the connection point. The second remove finds the other sink with
                            // cnt = 1 and releases the connection point.
                            if(oSink.m_KeyDownDelegate != null && oSink.m_KeyDownDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // The teardown test counts the whole list, not only KeyDown sinks.
                                // A remaining sink for any other event keeps the connection point
                                // alive.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// KeyPress subscription, using the same scheme: one advise per add and removal of the
        /// first match.
        /// </summary>
        public event DSSCheckEvents_KeyPressEventHandler KeyPress
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // Add accessors check m_ConnectionPoint, while remove accessors check
                    // m_aEventSinkHelpers. Init and teardown set both, so either field shows
                    // whether setup has happened.
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_KeyPressDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Only the KeyPress field is compared. Each add writes a single
                            // delegate field on its fresh sink, so sinks added through other
                            // events are matched only by their own accessors.
                            if(oSink.m_KeyPressDelegate != null && oSink.m_KeyPressDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // Example: a single KeyPress sink alone in the list gives cnt = 1.
                                // After RemoveAt the list is empty, and the block below releases
                                // the connection point.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// KeyUp subscription, following the same flow and using the sink's KeyUp delegate field.
        /// </summary>
        public event DSSCheckEvents_KeyUpEventHandler KeyUp
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // A KeyUp add made while other events are subscribed reuses the existing
                    // connection point; only the sink and its cookie are new.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_KeyUpDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    // Example: if no subscription was ever made, the list is null and a KeyUp
                    // remove returns at once without touching m_ConnectionPoint, which is also
                    // null then.
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_KeyUpDelegate != null && oSink.m_KeyUpDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MouseDown subscription, following the same flow and using the sink's MouseDown delegate
        /// field.
        /// </summary>
        public event DSSCheckEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    // The handler is stored after Advise has returned its cookie. Remove accessors
                    // can see the sink only once the next line has added it to the list.
                    oNewSink.m_MouseDownDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Example: for a list [Click(h1), MouseDown(h2), MouseDown(h2)],
                            // removing h2 here stops at index 1. One MouseDown sink is left, now
                            // at index 1, and cnt = 3 skips teardown.
                            if(oSink.m_MouseDownDelegate != null && oSink.m_MouseDownDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MouseMove subscription, following the same flow and using the sink's MouseMove delegate
        /// field.
        /// </summary>
        public event DSSCheckEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // Init runs inside the lock, so two threads making a first subscription at the
                    // same moment cannot both look up the connection point.
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_MouseMoveDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        // The loop bound is fixed when the loop starts. That works only because
                        // the loop exits right after the first removal.
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_MouseMoveDelegate != null && oSink.m_MouseMoveDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    // This runs only when the last sink has just been unadvised,
                                    // so no advised sink is left on the connection point that is
                                    // released here.
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MouseUp subscription, following the same flow and using the sink's MouseUp delegate
        /// field.
        /// </summary>
        public event DSSCheckEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // The cookie arrives as an Int32 out parameter and is copied to the sink on
                    // the next line.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_MouseUpDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // A null stored field is skipped before Equals is called, so sinks for
                            // other events never cause a null dereference here.
                            if(oSink.m_MouseUpDelegate != null && oSink.m_MouseUpDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MarqueeCycleBegin subscription, following the same flow and using the sink's
        /// MarqueeCycleBegin delegate field.
        /// </summary>
        public event DSSCheckEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    // The sink is created fresh and given only this delegate field, so it responds
                    // to matching only through MarqueeCycleBegin's remove accessor.
                    oNewSink.m_MarqueeCycleBeginDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // For a multicast handler, Equals compares whole invocation lists.
                            // Removing one part of a combined delegate therefore matches no sink
                            // here.
                            if(oSink.m_MarqueeCycleBeginDelegate != null && oSink.m_MarqueeCycleBeginDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MarqueeCycleEnd subscription, following the same flow and using the sink's
        /// MarqueeCycleEnd delegate field.
        /// </summary>
        public event DSSCheckEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // The end and begin events each get their own advised sink, even when one
                    // object subscribes to both.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_MarqueeCycleEndDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_MarqueeCycleEndDelegate != null && oSink.m_MarqueeCycleEndDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // Example: with one MarqueeCycleBegin sink and one MarqueeCycleEnd
                                // sink, removing End first sees cnt = 2 and keeps the connection
                                // point for the Begin sink.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MouseEnter subscription, following the same flow and using the sink's MouseEnter
        /// delegate field.
        /// </summary>
        public event DSSCheckEvents_MouseEnterEventHandler MouseEnter
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // After a full teardown this add repeats the lookup, and it gets a fresh list
                    // through Init.
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_MouseEnterDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // MouseEnter and MouseExit handlers are stored in separate fields, so
                            // removing one never detaches the other.
                            if(oSink.m_MouseEnterDelegate != null && oSink.m_MouseEnterDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// MouseExit subscription, following the same flow and using the sink's MouseExit delegate
        /// field.
        /// </summary>
        public event DSSCheckEvents_MouseExitEventHandler MouseExit
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // If the container's connection point refuses the sink, the exception leaves
                    // the list unchanged, and the lock is released in finally.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_MouseExitDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_MouseExitDelegate != null && oSink.m_MouseExitDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // Teardown also discards the list reference, so remove accessors
                                // run afterwards take the null-list path and do nothing.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// OLEStartDrag subscription, following the same flow and using the sink's OLEStartDrag
        /// delegate field.
        /// </summary>
        public event DSSCheckEvents_OLEStartDragEventHandler OLEStartDrag
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    // Set after Advise has returned its cookie. The sink joins the list on the
                    // next line, under the same lock.
                    oNewSink.m_OLEStartDragDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // The search is linear from index 0, so its cost grows with the total
                            // number of subscriptions across all events.
                            if(oSink.m_OLEStartDragDelegate != null && oSink.m_OLEStartDragDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// OLEGiveFeedback subscription, following the same flow and using the sink's
        /// OLEGiveFeedback delegate field.
        /// </summary>
        public event DSSCheckEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // Every add calls Advise once, so the number of connections on the source
                    // equals the length of the list.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_OLEGiveFeedbackDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_OLEGiveFeedbackDelegate != null && oSink.m_OLEGiveFeedbackDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // Example: a list of [OLEStartDrag, OLEGiveFeedback] gives cnt = 2
                                // here. After RemoveAt one sink remains, so the connection point
                                // stays.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// OLESetData subscription, following the same flow and using the sink's OLESetData
        /// delegate field.
        /// </summary>
        public event DSSCheckEvents_OLESetDataEventHandler OLESetData
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // Reached with the lock held. When the connection point already exists, Init
                    // is skipped and the list from the earlier Init is reused.
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_OLESetDataDelegate = value;

                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // A handler added to a different OLE event is not found here, even
                            // when it is the same delegate instance, because only this event's
                            // field is checked.
                            if(oSink.m_OLESetDataDelegate != null && oSink.m_OLESetDataDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// OLECompleteDrag subscription, following the same flow and using the sink's
        /// OLECompleteDrag delegate field.
        /// </summary>
        public event DSSCheckEvents_OLECompleteDragEventHandler OLECompleteDrag
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    // Each subscription owns its cookie. The value is kept on the sink rather than
                    // in a separate table keyed by handler.
                    oNewSink.m_OLECompleteDragDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_OLECompleteDragDelegate != null && oSink.m_OLECompleteDragDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // Release happens only after the last Unadvise, so the connection
                                // point is not released while a sink is still advised on it.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// OLEDragOver subscription, following the same flow and using the sink's OLEDragOver
        /// delegate field.
        /// </summary>
        public event DSSCheckEvents_OLEDragOverEventHandler OLEDragOver
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // Advise is called on the connection point shared by all events, not on one
                    // that belongs to OLEDragOver.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_OLEDragOverDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Example: after two adds of h, a single remove of h leaves one
                            // OLEDragOver sink, so h stays subscribed once.
                            if(oSink.m_OLEDragOverDelegate != null && oSink.m_OLEDragOverDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// OLEDragDrop subscription, following the same flow and using the sink's OLEDragDrop
        /// delegate field.
        /// </summary>
        public event DSSCheckEvents_OLEDragDropEventHandler OLEDragDrop
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    // This add and the other OLE drag adds each call Advise on the same connection
                    // point, and each gets its own cookie back.
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_OLEDragDropDelegate = value;
                    
                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if(oSink.m_OLEDragDropDelegate != null && oSink.m_OLEDragDropDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // The teardown here is the same as in every other remove. Which
                                // event removed the last sink makes no difference.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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
        /// PictureFrameChanged subscription, following the same flow and using the sink's
        /// PictureFrameChanged delegate field.
        /// </summary>
        public event DSSCheckEvents_PictureFrameChangedEventHandler PictureFrameChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // The constructor makes no COM calls, so even the first subscription, to this
                    // or any other event, performs the lookup here.
                    if(m_ConnectionPoint == null)
                        Init();

                    DSSCheckEvents_SinkHelper oNewSink = new DSSCheckEvents_SinkHelper();

                    Int32 cookie;
                    m_ConnectionPoint.Advise(oNewSink, out cookie);

                    oNewSink.m_dwCookie = cookie;
                    oNewSink.m_PictureFrameChangedDelegate = value;

                    m_aEventSinkHelpers.Add(oNewSink);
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
                    if(m_aEventSinkHelpers != null)
                    {
                        Int32 cnt = m_aEventSinkHelpers.Count;
                        for(Int32 index = 0; index < cnt; index++)
                        {
                            DSSCheckEvents_SinkHelper oSink = (DSSCheckEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Like the other removes, this compares only its own field and removes
                            // at most one sink per call.
                            if(oSink.m_PictureFrameChangedDelegate != null && oSink.m_PictureFrameChangedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);

                                // Example: when this sink is the last subscription, cnt = 1, and
                                // the provider returns to the state it had right after
                                // construction.
                                if(cnt <= 1)
                                {
                                    if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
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

        #region IDisposable
        /// <summary>
        /// Stores the container and makes no COM calls; the lookup waits for the first add. The
        /// cast throws InvalidCastException for an object that does not implement
        /// IConnectionPointContainer. A null container passes the cast, and the first add then
        /// fails inside Init.
        /// </summary>
        public DSSCheckEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        /// <summary>
        /// C# cannot call Finalize directly, so it is looked up on object with a non-public
        /// instance binding and invoked through reflection, which dispatches virtually on this
        /// instance. SuppressFinalize then keeps the garbage collector from finalizing the object
        /// again.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
        #endregion IDisposable
    }
}
