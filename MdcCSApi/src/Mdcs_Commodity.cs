using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Field order, sizes and Pack = 4 must match the native record byte for byte. Moving a field
    /// or changing a SizeConst shifts every later field and corrupts the marshalled data. Name is a
    /// raw byte array rather than a string, so its encoding is left to the caller. The date fields
    /// are plain integers whose format is not enforced here.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_Commodity
    {
        /// <summary>
        /// Exchange code
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;

        /// <summary>
        /// Commodity code
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Code;

        /// <summary>
        /// Commodity name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96)]
        public byte[] Name;

        /// <summary>
        /// Commodity root
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string CommRootAbbr;

        /// <summary>
        /// Option commodity delivery year month
        /// </summary>
        public int DeliveryYM;

        /// <summary>
        /// Original comodity create date
        /// </summary>
        public int OrgContractDate;

        /// <summary>
        /// create date
        /// </summary>
        public int CreateDate;

        /// <summary>
        /// Settlement date
        /// </summary>
        public int SettlementDate;

        /// <summary>
        /// Notice date 1
        /// </summary>
        public int NoticeDate1;

        /// <summary>
        /// Notice date 2
        /// </summary>
        public int NoticeDate2;

        /// <summary>
        /// Expire date
        /// </summary>
        public int ExpireDate;

        /// <summary>
        /// The latest tradingday
        /// </summary>
        public int LastTradingday;

        /// <summary>
        /// Commodity category
        /// </summary>
        public CommodityCategory Category;

        /// <summary>
        /// Board lot
        /// </summary>
        public int BoardLot;

        /// <summary>
        /// Option strick price
        /// </summary>
        public double StrikePrice;

        /// <summary>
        /// The options option type definition
        /// </summary>
        public CommodityCategoryCondition CategoryCondition;
    }
}
