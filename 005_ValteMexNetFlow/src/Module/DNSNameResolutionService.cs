/*
 * Implements INameResolutionService by passing each call straight to the system Dns asynchronous
 * reverse lookup, so the resolver can be replaced behind the interface.
 */
using System;
using System.Net;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Module
{
    /// <summary>
    /// Reverse lookups through the system resolver.
    /// </summary>
    internal class DNSNameResolutionService : INameResolutionService
    {
        public IAsyncResult BeginGetHostEntry(string ipAddress, AsyncCallback requestCallback, object stateObject)
        {
            // The IAsyncResult returned here must be given to EndGetHostEntry, which returns the
            // entry or throws if the lookup failed.
            return Dns.BeginGetHostEntry(ipAddress, requestCallback, stateObject);
        }

        public IPHostEntry EndGetHostEntry(IAsyncResult asyncResult)
        {
            return Dns.EndGetHostEntry(asyncResult);
        }
    }
}
