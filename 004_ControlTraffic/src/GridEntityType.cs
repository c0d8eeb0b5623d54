namespace ControlTraffic
{
    /// <summary>
    /// Tells header cells from data cells in exported rows.
    /// </summary>
    public enum GridEntityType
    {
        Column,
        Data
    }
}
