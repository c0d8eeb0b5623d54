namespace ValteMex.NetFlow.Processing
{
    /// <summary>
    /// Why an address is queued for resolution; stored as the Reason byte of NetFlowAddressToResolve.
    /// </summary>
    public enum DNSFunction : byte
    {
        DNS = 0,
        Scan = 1,
        Check = 2
    }
}
