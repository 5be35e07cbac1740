using System;

namespace MdcCSApi
{
    /// <summary>
    /// Mdc.net Quotation data type
    /// </summary>
    [Flags]
    public enum DataType : short
    {
        /// <summary>
        /// Realtime Tick (Deal)
        /// </summary>
        Tick = 0x0001,

        /// <summary>
        ///  Realtime Depth
        /// </summary>
        Depth = 0x0002,

        /// <summary>
        /// History Minute
        /// </summary>
        Minute = 0x0004,

        /// <summary>
        /// History Daily
        /// </summary>
        Day = 0x0008,
    }
}
