namespace NetFlowConfigurator
{
    /// <summary>
    /// SNMP operation a request performs.
    /// </summary>
    public enum QueryType
    {
        /// <summary>
        /// Enumerator representing get type queries.
        /// </summary>
        Get,
        /// <summary>
        /// Enumerator representing set type queries.
        /// </summary>
        Set,
        /// <summary>
        /// Enumerator representing getnext type queries.
        /// </summary>
        GetNext,
    }
}
