using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Commodity information
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_Commodity
    {
        /// <summary>
        /// The unique id, hash by exchange abbr and commodity code
        /// </summary>
        public long Uid;

        /// <summary>
        /// Exchange code
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;

        /// <summary>
        /// Commodity code
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string CommodityCode;

        /// <summary>
        /// Commodity name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 96)]
        public byte[] CommodityName;

        /// <summary>
        /// Trade exchange code
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeExchAbbr;

        /// <summary>
        /// Trade commodity code
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TradeCommCode;

        /// <summary>
        /// Commodity root
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string CommodityRootAbbr;

        /// <summary>
        /// Commodity holiday
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string HolidayAbbr;

        /// <summary>
        /// Commodity Price scale
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PriceScaleAbbr;

        /// <summary>
        /// Commodity trade session
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeSessionAbbr;

        /// <summary>
        /// The commodity category 
        /// </summary>
        public CommodityCategory CommodityCategory;

        /// <summary>
        /// Create date
        /// </summary>
        public int CreateDate;

        /// <summary>
        /// Expire date
        /// </summary>
        public int ExpireDate;

        /// <summary>
        /// The option delivery year and month
        /// </summary>
        public int DeliveryYM;

        /// <summary>
        /// Specify the depth dock count
        /// </summary>
        public int DepthDeep;

        /// <summary>
        /// The definition to subscribe realtime data type
        /// </summary>
        public DataType RealtimeDataType;

        /// <summary>
        /// The definition to query history data type
        /// </summary>
        public DataType HistoryDataType;

        /// <summary>
        /// The options strike price
        /// </summary>
        public double StrikePrice;

        /// <summary>
        /// The options option type
        /// </summary>
        public CommodityCategoryCondition CategoryCondition;
    }
}
