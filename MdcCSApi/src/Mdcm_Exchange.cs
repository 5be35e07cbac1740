using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Exchange information definition
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_Exchange
    {
        /// <summary>
        /// The unique id by hash exchange abbr
        /// </summary>
        public long Uid;

        /// <summary>
        /// The short abbreviation of exchange
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;

        /// <summary>
        /// The full name of exchange
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] Name;

        /// <summary>
        /// Exchange holiday
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string HolidayAbbr;

        /// <summary>
        /// Exchange transaction day
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeSessionAbbr;

        /// <summary>
        /// Exchange price scale throw 'Province' commodtiy category
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PriceScaleAbbr;
    }
}
