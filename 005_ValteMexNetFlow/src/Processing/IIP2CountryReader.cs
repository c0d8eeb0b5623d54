namespace ValteMex.NetFlow.Processing
{
    internal interface IIP2CountryReader
    {
        /// <summary>
        /// The next country range of the source, or null at its end.
        /// </summary>
        IP2Country ReadCountry();
    }
}
