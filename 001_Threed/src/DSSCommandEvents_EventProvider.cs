/*
 * Turns the COM connection-point events of a source object into .NET add and remove methods, one
 * pair per event. The constructor only stores the source as an IConnectionPointContainer. The
 * first add runs Init, which finds one connection point by a fixed interface identifier and
 * creates the sink list. Each add advises a fresh sink helper holding one handler and its cookie,
 * so a single list mixes sinks of all event kinds. Each remove unadvises the first matching sink,
 * and removing the last one releases the connection point and resets both fields so the next add
 * starts over.
 */
namespace Threed  {
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;


internal sealed partial class DSSCommandEvents_EventProvider : DSSCommandEvents_Event ,  IDisposable
{
	/// <summary>
	/// Source object given to the constructor. Only Init reads it, asking it for the connection
	/// point each time the provider starts from the empty state.
	/// </summary>
	IConnectionPointContainer m_ConnectionPointContainer;
	/// <summary>
	/// Sink helpers for every event kind in subscription order, one per successful add. It is null
	/// before the first add and again after the last remove, and the remove methods test it for
	/// null before scanning.
	/// </summary>
	ArrayList m_aEventSinkHelpers;
	/// <summary>
	/// Connection point that all sinks are advised on. Null means not yet initialized or fully torn
	/// down, and every add treats that null as the signal to call Init.
	/// </summary>
	IConnectionPoint m_ConnectionPoint;

	/// <summary>
	/// Called only from the add methods, under the instance lock. It sets the connection point and
	/// a new empty list together, and the calling add relies on both right after.
	/// </summary>
	private void Init()
	{
		IConnectionPoint pCP = null;
		// The 16 bytes identify the outgoing interface whose connection point is requested;
		// Guid(byte[]) requires exactly 16 bytes and reads the first three fields little-endian.
		Guid tmpGuid = new Guid(new byte[] {0xCE,0x5a,0x9F,0x59,0xC6,0xC8,0xa8,0x4F,0xaf,0x9a,0x41,0x62,0x7D,0xB5,0xb2,0x9D});
		// If the container has no connection point for this identifier, the call surfaces as an
		// exception before either field is assigned, so the provider stays uninitialized and a
		// later add tries again.
		m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pCP);
		m_ConnectionPoint = pCP;
		// A new list is made on each Init; no stored sinks are dropped, because Init runs only
		// while the connection point is null and the remove path clears the list whenever it
		// clears the connection point.
		m_aEventSinkHelpers = new ArrayList();
	}

	// DSSCommandEvents_Event Members
	public void add_Click(DSSCommandEvents_ClickEventHandler Handler)
	{
		// Every add and remove locks the same provider instance, so the lazy Init, the Advise and
		// the list update happen as one step relative to other subscriptions on any thread.
		lock (this)
		{
			// True for the first subscription of any event kind, or the first one after the last
			// sink was removed.
			if (m_ConnectionPoint == null) Init();
			// Each handler gets its own sink and its own connection on the source; adding the same
			// handler twice produces two sinks and two cookies.
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			// Advise hands the sink to the source and returns a cookie for this one connection. If
			// it throws, the helper is never stored, so the list has no entry for a connection
			// that was not made.
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			// The cookie is kept on the helper because the remove path needs it for Unadvise.
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_ClickDelegate = Handler;
			// remove_Click later searches this entry; the list is not keyed by event, so sinks of
			// other kinds sit alongside it.
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	/// <summary>
	/// Removes at most one subscription. It searches the shared list in order for the first sink
	/// whose Click delegate equals Handler, so a handler added twice needs two calls to detach
	/// fully. A handler that was never added, or a call after everything was removed, changes
	/// nothing.
	/// </summary>
	public void remove_Click(DSSCommandEvents_ClickEventHandler Handler)
	{
	lock (this)
	{
		// Null before any add or after the last sink was removed; in that case there is nothing to
		// detach.
		if (m_aEventSinkHelpers != null)
		{
			// Count taken before any removal. It is read again only in the last-sink test below,
			// after which the loop breaks.
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				// Sinks created for other events have a null Click delegate and are skipped.
				// Equals compares method and target, so a separately created delegate for the same
				// method and object matches.
				if (tmp.m_ClickDelegate != null && tmp.m_ClickDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					// The stored cookie tells the connection point which of its connections to
					// drop.
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					// cnt is the count before RemoveAt, so this holds only when the sink was the
					// sole one of any kind. Example: with Click and MouseMove subscribed, cnt is 2
					// and removing Click keeps the connection point for MouseMove; removing
					// MouseMove next sees cnt 1 and tears down.
					if (cnt <= 1)				
					{
						// ReleaseComObject throws for objects that are not runtime callable
						// wrappers, so the release happens only when the connection point came
						// from COM.
						if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
						// Clearing both fields returns the provider to its initial state; the next
						// add runs Init and fetches a fresh connection point.
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
					// Stops after the first match. After RemoveAt the later indices have shifted
					// down by one and cnt is stale, so the scan must not continue.
					break;
				}
			}
		}
	}
	}
   
	// DSSCommandEvents_Event Members
	public void add_KeyDown(DSSCommandEvents_KeyDownEventHandler Handler)
	{
		// KeyDown shares the lock, connection point and list with every other event, so
		// subscribing KeyDown after Click reuses the existing connection point without calling
		// Init.
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			// Only the KeyDown field of this helper is set; its other delegate fields stay null,
			// which keeps the other events' removal scans from matching it.
			tmp_SinkHelper.m_KeyDownDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_KeyDown(DSSCommandEvents_KeyDownEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_KeyDownDelegate != null && tmp.m_KeyDownDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					// With one KeyDown and one Click sink, cnt is 2 here, so this removal
					// unadvises KeyDown only and the Click sink stays connected.
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_KeyPress(DSSCommandEvents_KeyPressEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			// Each KeyPress handler is a separate connection on the source, so N handlers mean N
			// Advise calls and N cookies.
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_KeyPressDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_KeyPress(DSSCommandEvents_KeyPressEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				// If Handler differs from every stored KeyPress delegate, the loop ends without
				// any change.
				if (tmp.m_KeyPressDelegate != null && tmp.m_KeyPressDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_KeyUp(DSSCommandEvents_KeyUpEventHandler Handler)
	{
		lock (this)
		{
			// If an earlier remove tore the provider down, this null check brings the connection
			// point back.
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_KeyUpDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_KeyUp(DSSCommandEvents_KeyUpEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_KeyUpDelegate != null && tmp.m_KeyUpDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
					{
						if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
						m_ConnectionPoint = null;
						// With the list null, later remove calls for any event return at the null
						// check until something is added again.
						m_aEventSinkHelpers = null;
					}
					break;
				}
			}
		}
	}
	}
   
	// DSSCommandEvents_Event Members
	public void add_MouseDown(DSSCommandEvents_MouseDownEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			// The cookie local starts at 0 and Advise overwrites it; the helper only ever holds
			// the value Advise returned.
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MouseDownDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MouseDown(DSSCommandEvents_MouseDownEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_MouseDownDelegate != null && tmp.m_MouseDownDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_MouseMove(DSSCommandEvents_MouseMoveEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MouseMoveDelegate = Handler;
			// Adding the same MouseMove handler twice appends two entries, and remove_MouseMove
			// takes them out one per call, earliest first.
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MouseMove(DSSCommandEvents_MouseMoveEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_MouseMoveDelegate != null && tmp.m_MouseMoveDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					// Example: a single MouseMove sink gives cnt 1, so after its Unadvise the
					// connection point is released and both fields become null.
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_MouseUp(DSSCommandEvents_MouseUpEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MouseUpDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MouseUp(DSSCommandEvents_MouseUpEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				// The scan stops at the earliest MouseUp entry equal to Handler, however many
				// sinks of other kinds come before it.
				if (tmp.m_MouseUpDelegate != null && tmp.m_MouseUpDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_MarqueeCycleBegin(DSSCommandEvents_MarqueeCycleBeginEventHandler Handler)
	{
		lock (this)
		{
			// Init runs inside the lock, so two threads adding at once cannot both see a null
			// connection point and fetch it twice.
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MarqueeCycleBeginDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MarqueeCycleBegin(DSSCommandEvents_MarqueeCycleBeginEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_MarqueeCycleBeginDelegate != null && tmp.m_MarqueeCycleBeginDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_MarqueeCycleEnd(DSSCommandEvents_MarqueeCycleEndEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MarqueeCycleEndDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MarqueeCycleEnd(DSSCommandEvents_MarqueeCycleEndEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				// A MarqueeCycleBegin sink never matches here, because the scan reads only the
				// MarqueeCycleEnd field.
				if (tmp.m_MarqueeCycleEndDelegate != null && tmp.m_MarqueeCycleEndDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_MouseEnter(DSSCommandEvents_MouseEnterEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			// Advise runs before the list update. An exception from it propagates out of the lock
			// statement, which releases the lock and leaves the list as it was.
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MouseEnterDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MouseEnter(DSSCommandEvents_MouseEnterEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_MouseEnterDelegate != null && tmp.m_MouseEnterDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_MouseExit(DSSCommandEvents_MouseExitEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_MouseExitDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_MouseExit(DSSCommandEvents_MouseExitEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_MouseExitDelegate != null && tmp.m_MouseExitDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					// cnt counts MouseExit and all other sinks alike, so teardown waits for the
					// last subscription of any event, not just of MouseExit.
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_OLEStartDrag(DSSCommandEvents_OLEStartDragEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			// Same pattern for the drag events below: one helper per handler, with only the
			// matching delegate field filled in.
			tmp_SinkHelper.m_OLEStartDragDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_OLEStartDrag(DSSCommandEvents_OLEStartDragEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_OLEStartDragDelegate != null && tmp.m_OLEStartDragDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_OLEGiveFeedback(DSSCommandEvents_OLEGiveFeedbackEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_OLEGiveFeedbackDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_OLEGiveFeedback(DSSCommandEvents_OLEGiveFeedbackEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				// Delegate equality also covers combined handlers: a multicast delegate matches
				// only one whose invocation list is equal.
				if (tmp.m_OLEGiveFeedbackDelegate != null && tmp.m_OLEGiveFeedbackDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_OLESetData(DSSCommandEvents_OLESetDataEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_OLESetDataDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_OLESetData(DSSCommandEvents_OLESetDataEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_OLESetDataDelegate != null && tmp.m_OLESetDataDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_OLECompleteDrag(DSSCommandEvents_OLECompleteDragEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_OLECompleteDragDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_OLECompleteDrag(DSSCommandEvents_OLECompleteDragEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_OLECompleteDragDelegate != null && tmp.m_OLECompleteDragDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
					{
						// Only the removal of the last sink across all event kinds reaches this
						// release.
						if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
					break;
				}
			}
		}
	}
	}
   
	// DSSCommandEvents_Event Members
	public void add_OLEDragOver(DSSCommandEvents_OLEDragOverEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			// Each Advise returns its own cookie, so two OLEDragOver handlers are unadvised
			// independently.
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_OLEDragOverDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_OLEDragOver(DSSCommandEvents_OLEDragOverEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_OLEDragOverDelegate != null && tmp.m_OLEDragOverDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_OLEDragDrop(DSSCommandEvents_OLEDragDropEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			tmp_SinkHelper.m_OLEDragDropDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_OLEDragDrop(DSSCommandEvents_OLEDragDropEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_OLEDragDropDelegate != null && tmp.m_OLEDragDropDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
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
	}
   
	// DSSCommandEvents_Event Members
	public void add_PictureFrameChanged(DSSCommandEvents_PictureFrameChangedEventHandler Handler)
	{
		lock (this)
		{
			if (m_ConnectionPoint == null) Init();
			DSSCommandEvents_SinkHelper tmp_SinkHelper = new DSSCommandEvents_SinkHelper();
         int tmpdwCookie = 0;
			m_ConnectionPoint.Advise(tmp_SinkHelper,out tmpdwCookie );
			tmp_SinkHelper.m_dwCookie = tmpdwCookie;
			// As with the other events, this is the only delegate field set on the helper.
			tmp_SinkHelper.m_PictureFrameChangedDelegate = Handler;
			m_aEventSinkHelpers.Add(tmp_SinkHelper);
		}
	}

	public void remove_PictureFrameChanged(DSSCommandEvents_PictureFrameChangedEventHandler Handler)
	{
	lock (this)
	{
		if (m_aEventSinkHelpers != null)
		{
			int cnt = m_aEventSinkHelpers.Count;
			for (int i = 0; i < cnt; i++)
			{
				DSSCommandEvents_SinkHelper tmp = (DSSCommandEvents_SinkHelper)m_aEventSinkHelpers[i];
				if (tmp.m_PictureFrameChangedDelegate != null && tmp.m_PictureFrameChangedDelegate.Equals(Handler))
				{
					m_aEventSinkHelpers.RemoveAt(i);
					m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					if (cnt <= 1)				
					{
						if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
						m_ConnectionPoint = null;
						m_aEventSinkHelpers = null;
					}
					// Leaving the loop also ends the method, so no further entries are examined
					// for this call.
					break;
				}
			}
		}
	}
	}
   


	/// <summary>
	/// Only casts and stores the source; no connection is made until the first add. The cast throws
	/// InvalidCastException if the object does not expose IConnectionPointContainer, so a wrong
	/// source fails here rather than at the first subscription.
	/// </summary>
	public DSSCommandEvents_EventProvider(System.Object pUnk)
	{
		m_ConnectionPointContainer = (IConnectionPointContainer)pUnk;
	}
	
	/// <summary>
	/// Dispose itself makes no Unadvise or ReleaseComObject calls. Invoke on the reflected method
	/// dispatches virtually, so if this instance's type overrides Finalize, that override is the
	/// one that runs.
	/// </summary>
	public void Dispose()
	{
	// Finalize is called through reflection here. The following SuppressFinalize then keeps the runtime from
	// running it a second time during collection.
	typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
	GC.SuppressFinalize(this);
	}
}
}
