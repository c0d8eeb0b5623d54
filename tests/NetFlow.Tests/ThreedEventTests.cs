using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Threed;
using Xunit;

namespace NetFlow.Tests
{
    /// <summary>
    /// The ActiveX control can't be had here: a managed object with one connection point per
    /// event interface plays it, and raises events on every advised sink.
    /// </summary>
    public class ThreedEventTests
    {
        /// <summary>
        /// One object plays both the container and its only connection point, so
        /// FindConnectionPoint hands back the same instance.
        /// </summary>
        private sealed class FakeControl : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// The advised sinks, keyed by cookie; tests raise events through these objects.
            /// </summary>
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            private readonly Guid _iid;
            private int _next;
            /// <summary>
            /// Counts successful FindConnectionPoint calls, so a test can tell whether the provider
            /// looked the connection point up again.
            /// </summary>
            public int Finds;

            public FakeControl(Type events) { _iid = events.GUID; }

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                // Any interface other than the one given to the constructor is refused with an
                // ArgumentException, which is what the third test expects.
                if (riid != _iid)
                    throw new ArgumentException("CONNECT_E_NOCONNECTION");
                Finds++;
                ppCP = this;
            }

            /// <summary>
            /// Cookies start at 1 and go up by one with each Advise, so every sink gets its own
            /// key.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++_next; Sinks.Add(pdwCookie, pUnkSink); }
            public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
            public void GetConnectionInterface(out Guid pIID) { pIID = _iid; }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
        }

        private static T Provider<T>(string name, object control)
        {
            // The provider type is loaded by its full name from the assembly that defines
            // DSSCheckEvents. Passing true makes GetType throw if the type is not there.
            Type type = typeof(DSSCheckEvents).Assembly.GetType("Threed." + name, true);
            // The control is the only constructor argument; the provider takes its connection
            // point from it.
            return (T)Activator.CreateInstance(type, control);
        }

        [Fact]
        public void ClickValueFlowsBackToTheControlAndUnsubscribeDisconnects()
        {
            var control = new FakeControl(typeof(DSSCheckEvents));
            var events = Provider<DSSCheckEvents_Event>("DSSCheckEvents_EventProvider", control);
            short seen = -1;
            // The value is passed by ref: the handler records what came in and writes 2 back to
            // the caller.
            DSSCheckEvents_ClickEventHandler handler = (ref short value) => { seen = value; value = 2; };

            events.Click += handler;
            short v = 1;
            // A copy of the values is iterated so that the sink dictionary can change while the
            // events are raised.
            foreach (object sink in new List<object>(control.Sinks.Values))
                ((DSSCheckEvents)sink).Click(ref v);
            // Removing the only handler makes the provider unadvise, which empties Sinks.
            events.Click -= handler;

            Assert.Equal(1, seen);
            Assert.Equal(2, v);
            Assert.Empty(control.Sinks);

            // After the last one left, the next subscription looks the connection point up again.
            events.Click += handler;
            // Two lookups in total: one for the first subscription and one more after the sink was
            // removed.
            Assert.Equal(2, control.Finds);
            Assert.Single(control.Sinks);
        }

        [Fact]
        public void CommandEventsThroughTheInterfaceReachEachHandler()
        {
            var control = new FakeControl(typeof(DSSCommandEvents));
            var events = Provider<DSSCommandEvents_Event>("DSSCommandEvents_EventProvider", control);
            int clicks = 0, keys = 0;
            DSSCommandEvents_ClickEventHandler click = () => clicks++;
            events.Click += click;
            // Subscribing a second event does not add a sink; the single sink below carries both
            // Click and KeyDown.
            events.KeyDown += (keyCode, shift) => keys += keyCode;

            // keys adds up the key codes, so a single KeyDown with 13 should leave it at 13.
            short code = 13, shift = 0;
            foreach (object sink in new List<object>(control.Sinks.Values))
            {
                ((DSSCommandEvents)sink).Click();
                ((DSSCommandEvents)sink).KeyDown(code, shift);
            }
            events.Click -= click;

            Assert.Equal(1, clicks);
            Assert.Equal(13, keys);
            // The KeyDown handler is still subscribed after Click is removed, so the sink stays
            // advised.
            Assert.Single(control.Sinks);
        }

        [Fact]
        public void ControlWithoutTheEventInterfaceFailsTheFirstSubscription()
        {
            var control = new FakeControl(typeof(DSSPanelEvents));
            // The control only offers DSSPanelEvents, but this provider asks for DSSFrameEvents.
            // The lookup fails, the exception reaches the += call, and no sink is advised.
            var events = Provider<DSSFrameEvents_Event>("DSSFrameEvents_EventProvider", control);
            Assert.Throws<ArgumentException>(() => events.Click += () => { });
            Assert.Empty(control.Sinks);
        }
    }
}
