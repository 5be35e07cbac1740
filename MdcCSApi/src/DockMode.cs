namespace MdcCSApi
{
    /// <summary>
    /// The Dock mode for depth quotations
    /// </summary>
    public enum DockMode
    {
        /// <summary>
        /// Apply integers to specify depth dock count
        /// </summary>
        International = 0,

        /// <summary>
        /// Apply float number to specify minimum price unit
        /// </summary>
        Taiwan = 1,
    }
}
