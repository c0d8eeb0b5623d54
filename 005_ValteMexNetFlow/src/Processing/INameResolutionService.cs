using System;
using System.Net;

namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Asynchronous reverse lookup of an address.
    /// </summary>
    internal interface INameResolutionService
    {
        IAsyncResult BeginGetHostEntry(string ipAddress, AsyncCallback requestCallback, object stateObject);
        IPHostEntry EndGetHostEntry(IAsyncResult asyncResult);
    }
}
