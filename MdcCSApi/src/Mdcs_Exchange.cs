using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// OrderType is a flags value, so one exchange may allow several order types at once. None
    /// means no bit is set. Name is kept as raw bytes of fixed length 48.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_Exchange
    {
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
        /// Exchange quote request order type
        /// </summary>
        public ExchOrderType OrderType;
    }
}
