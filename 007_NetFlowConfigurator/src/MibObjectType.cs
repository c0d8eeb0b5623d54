/*
 * Kinds of MIB object values, from data types such as Integer and Counter64 to three exception
 * markers at the end.
 */
namespace NetFlowConfigurator
{
    public enum MibObjectType
    {
        Null,
        Integer,
        OctetString,
        ObjectIdentifier,
        IPAddress,
        Counter32,
        Gauge32,
        TimerTicks,
        Opaque,
        NSAP,
        Counter64,
        UnsignedInteger,
        NoSuchObjectException,
        NoSuchInstanceException,
        EndOfMibViewException
    }
}
