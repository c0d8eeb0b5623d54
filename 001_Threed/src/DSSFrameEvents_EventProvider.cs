/*
 * Connects .NET event subscriptions to a COM object's connection point, so that handlers added in
 * C# are called when the COM source fires its events. The constructor stores the object as a
 * connection-point container. The first add on any of the sixteen events calls Init, which asks
 * that container for the connection point and creates an empty sink list. Each add then creates a
 * DSSFrameEvents_SinkHelper holding one delegate, advises it on the connection point and keeps it
 * in the shared list. Each remove unadvises the matching helper, and when the last helper goes,
 * the connection point is released and both fields are reset to null.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Threed
{
    internal sealed partial class DSSFrameEvents_EventProvider : DSSFrameEvents_Event, IDisposable
    {
        /// <summary>
        /// Set only by the constructor and read only by Init. It is the source object from which
        /// the connection point is requested again each time the subscriber count climbs back from
        /// zero.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one DSSFrameEvents_SinkHelper per successful add, across every event. It is null
        /// until the first add and again after the last remove, so the remove accessors test it
        /// before iterating.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no sinks are advised. Every add accessor tests it to decide whether Init must
        /// run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Lazily sets up the connection point and sink list. It is called only from add accessors,
        /// inside the lock, when m_ConnectionPoint is null. It relies on m_ConnectionPointContainer
        /// being non-null; a null container surfaces here as a NullReferenceException on the first
        /// add.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            // Interface identifier passed to FindConnectionPoint, selecting which outgoing
            // interface of the container the sinks are advised on.
            Guid tmpGUID = new Guid(new byte[] { 0x5F, 0x84, 0xD1, 0xBB, 0x9E, 0xD6, 0x19, 0x49, 0xAE, 0x7F, 0xB7, 0x07, 0xF4, 0x77, 0x6E, 0xFD });
            // The interop signature returns no HRESULT, so a failure arrives as an exception. In
            // that case m_ConnectionPoint and the list stay null, and the next add tries Init
            // again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpGUID, out pConnectionPoint);
            m_ConnectionPoint = pConnectionPoint;
            // The list is created only after the connection point has been obtained, so the two
            // fields become non-null together and are later cleared together.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        #region DSSFrameEvents_Event Members

        /// <summary>
        /// A subscription creates a helper whose Click delegate is set and whose other delegate
        /// fields stay unset. Each subscriber therefore owns a separate COM advise connection
        /// rather than sharing one multicast delegate.
        /// </summary>
        public event DSSFrameEvents_ClickEventHandler Click
        {
            add
            {
                // Locks on this instance, the same lock every accessor in this class uses. This
                // keeps the shared list and the connection point consistent when handlers are
                // added and removed from several threads.
                lock (this)
                {
                    // Runs Init only when no connection point is held: on the first add, or on the
                    // first add after the last remove cleared it.
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    // Starts the cookie at zero; Advise overwrites it through the out argument
                    // with the value Unadvise later needs.
                    helper.m_dwCookie = 0;
                    // Registers the helper with the COM source. If Advise throws, the helper is
                    // never assigned a delegate or added to the list, so nothing has to be undone.
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_ClickDelegate = value;
                    // Keeps the helper reachable so that a later remove can find its cookie and
                    // Unadvise it.
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    // Removing when nothing was ever added, or after the last sink was torn down,
                    // returns here without touching COM.
                    if (m_aEventSinkHelpers == null)
                        return;
                    // The count is taken before RemoveAt, so it means "sinks before this removal".
                    // The test below compares it with 1 to decide whether this was the last sink.
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Helpers created for other events have this delegate field null and are
                        // skipped. Matching uses delegate equality, so a separately created
                        // delegate with the same target and method also matches.
                        if (helper.m_ClickDelegate != null && helper.m_ClickDelegate.Equals(value))
                        {
                            // Only the first matching helper is removed, and the loop breaks right
                            // after. That is why shifting indices after RemoveAt never matter
                            // here.
                            m_aEventSinkHelpers.RemoveAt(index);
                            // Ends this helper's COM connection using the cookie Advise returned.
                            // RemoveAt has already run, so if Unadvise throws, the helper is gone
                            // from the list anyway.
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: with one Click and one MouseMove handler, removing Click
                            // sees a count of 2 and stops here, leaving the connection point in
                            // place for MouseMove. Removing MouseMove afterwards sees 1 and falls
                            // through to the teardown.
                            if (cNbrSinks > 1)
                                break;
                            // Releases the runtime callable wrapper's reference only if the
                            // connection point really is a COM object. Managed implementations are
                            // simply dropped.
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            // Clearing both fields returns the provider to its initial state, so
                            // the next add on any event runs Init again.
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same subscribe and unsubscribe pattern as Click, storing and matching
        /// m_MouseDownDelegate. The last-sink test counts helpers of every event: with one Click
        /// and one MouseDown handler, removing MouseDown leaves the connection point open.
        /// </summary>
        public event DSSFrameEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MouseDownDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MouseDownDelegate != null && helper.m_MouseDownDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribing the same delegate twice advises twice and stores two helpers with different
        /// cookies. One removal drops only the first match, so a second removal is needed to drop
        /// the other.
        /// </summary>
        public event DSSFrameEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MouseMoveDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MouseMoveDelegate != null && helper.m_MouseMoveDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing a MouseUp handler that was never added walks the whole list, finds no match and
        /// leaves the list and the connection point unchanged.
        /// </summary>
        public event DSSFrameEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MouseUpDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MouseUpDelegate != null && helper.m_MouseUpDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If every handler on every event has been removed, the list is null and this remove
        /// returns at once, even for a delegate that was subscribed earlier.
        /// </summary>
        public event DSSFrameEvents_DblClickEventHandler DblClick
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_DblClickDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_DblClickDelegate != null && helper.m_DblClickDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After a full teardown, adding a MarqueeCycleBegin handler finds m_ConnectionPoint null.
        /// It re-runs Init against the stored container and gets a fresh connection point and an
        /// empty list.
        /// </summary>
        public event DSSFrameEvents_MarqueeCycleBeginEventHandler MarqueeCycleBegin
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MarqueeCycleBeginDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MarqueeCycleBeginDelegate != null && helper.m_MarqueeCycleBeginDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each helper carries one delegate, so a MarqueeCycleEnd subscription never shares a
        /// helper or a cookie with a subscription to another event, even one made with the same
        /// target method.
        /// </summary>
        public event DSSFrameEvents_MarqueeCycleEndEventHandler MarqueeCycleEnd
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MarqueeCycleEndDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MarqueeCycleEndDelegate != null && helper.m_MarqueeCycleEndDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add and remove are serialized by the lock on this instance. A concurrent remove
        /// therefore cannot clear m_ConnectionPoint between the null test and the Advise call.
        /// </summary>
        public event DSSFrameEvents_MouseEnterEventHandler MouseEnter
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MouseEnterDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MouseEnterDelegate != null && helper.m_MouseEnterDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The removal loop breaks as soon as it removes one helper. Its upper bound, the count
        /// taken before removal, is never used after the list has shrunk.
        /// </summary>
        public event DSSFrameEvents_MouseExitEventHandler MouseExit
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_MouseExitDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_MouseExitDelegate != null && helper.m_MouseExitDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cookie is stored on the helper itself rather than in a separate map. Unadvise in the
        /// remove accessor reads it straight from the matched helper.
        /// </summary>
        public event DSSFrameEvents_OLEStartDragEventHandler OLEStartDrag
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OLEStartDragDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_OLEStartDragDelegate != null && helper.m_OLEStartDragDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If Init succeeds but Advise then throws, the connection point and the empty list stay in
        /// place. A later add reuses them without calling Init again.
        /// </summary>
        public event DSSFrameEvents_OLEGiveFeedbackEventHandler OLEGiveFeedback
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OLEGiveFeedbackDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_OLEGiveFeedbackDelegate != null && helper.m_OLEGiveFeedbackDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only m_OLESetDataDelegate is compared, so removing an OLESetData handler can only
        /// unadvise a helper created by this event's add accessor.
        /// </summary>
        public event DSSFrameEvents_OLESetDataEventHandler OLESetData
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OLESetDataDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_OLESetDataDelegate != null && helper.m_OLESetDataDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The teardown branch is reached only when the list held exactly one helper before this
        /// removal, so after RemoveAt it is empty when it is discarded.
        /// </summary>
        public event DSSFrameEvents_OLECompleteDragEventHandler OLECompleteDrag
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OLECompleteDragDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_OLECompleteDragDelegate != null && helper.m_OLECompleteDragDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ReleaseComObject lowers the wrapper's reference count on the connection point. The field
        /// is then set to null so this provider never uses the released wrapper again.
        /// </summary>
        public event DSSFrameEvents_OLEDragOverEventHandler OLEDragOver
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OLEDragOverDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_OLEDragOverDelegate != null && helper.m_OLEDragOverDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The helper that was matched is unadvised before the fields are cleared, so by the time
        /// the connection point is released no sink from this list remains advised on it.
        /// </summary>
        public event DSSFrameEvents_OLEDragDropEventHandler OLEDragDrop
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OLEDragDropDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_OLEDragDropDelegate != null && helper.m_OLEDragDropDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completes the set of events, all following one cycle. The fields start null; the first
        /// add runs Init; each add appends an advised helper; each remove unadvises one. Dropping
        /// the last helper releases the connection point and nulls both fields.
        /// </summary>
        public event DSSFrameEvents_PictureFrameChangedEventHandler PictureFrameChanged
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                        Init();
                    DSSFrameEvents_SinkHelper helper = new DSSFrameEvents_SinkHelper();
                    helper.m_dwCookie = 0;
                    m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_PictureFrameChangedDelegate = value;
                    m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers == null)
                        return;
                    int cNbrSinks = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < cNbrSinks; index++)
                    {
                        DSSFrameEvents_SinkHelper helper = (DSSFrameEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (helper.m_PictureFrameChangedDelegate != null && helper.m_PictureFrameChangedDelegate.Equals(value))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (cNbrSinks > 1)
                                break;
                            if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }

        #endregion DSSFrameEvents_Event Members

        /// <summary>
        /// Only stores the container; no COM call happens until the first handler is added. A null
        /// argument is accepted here and fails later inside Init.
        /// </summary>
        public DSSFrameEvents_EventProvider(Object container)
        {
            // The cast needs the object to expose IConnectionPointContainer; if it does not, an
            // InvalidCastException is thrown here rather than at subscription time.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
        }

        /// <summary>
        /// Does not itself unadvise any sinks or release the connection point. It delegates the
        /// cleanup to whatever Finalize method reflection finds on the runtime type.
        /// </summary>
        public void Dispose()
        {
            // Looks up the non-public instance method named Finalize on the runtime type by
            // reflection and invokes it directly with no arguments.
            GetType().GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Runs after the explicit Finalize call so the garbage collector does not finalize
            // this object a second time.
            GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
