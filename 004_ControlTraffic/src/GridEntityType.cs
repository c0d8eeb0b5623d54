namespace ControlTraffic
{
    /// <summary>
    /// Tells header cells from data cells in exported rows.
    /// </summary>
    public enum GridEntityType
    {
        Column,
        Data,
        // Header rows carry Column; this name is the one export callers test for.
        Header = Column
    }
}
