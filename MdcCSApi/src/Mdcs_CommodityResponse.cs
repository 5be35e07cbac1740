using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Each IntPtr points at native memory holding Count consecutive records of the stated type. A
    /// reader must step through them by Marshal.SizeOf of that record type and must not read past
    /// the count. Check ErrorCode before following any pointer, and read ErrorMessage as a native
    /// string pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_CommodityResponse
    {
        /// <summary>
        /// Response result ErrorCode
        /// </summary>
        public Int32 ErrorCode;

        /// <summary>
        /// Response result error message
        /// </summary>
        public IntPtr ErrorMessage;

        /// <summary>
        /// Exchange count
        /// </summary>
        public Int32 ExchangeCount;

        /// <summary>
        /// Exchange pointer
        /// Mdcs_Exchange[ExchangeCount]
        /// </summary>
        public IntPtr Exchange;

        /// <summary>
        /// Commodity root count
        /// </summary>
        public Int32 CommodityRootCount;

        /// <summary>
        /// Commodity Root pointer
        /// Mdcs_CommodityRoot[CommodityRootCount]
        /// </summary>
        public IntPtr CommodityRoot;

        /// <summary>
        /// Commodity count
        /// </summary>
        public Int32 CommodityCount;

        /// <summary>
        /// Commodity pointer
        /// Mdcs_Commodity[CommodityCount]
        /// </summary>
        public IntPtr Commodity;
    }
}
