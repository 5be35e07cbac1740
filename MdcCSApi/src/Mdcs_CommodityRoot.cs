using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// This layout embeds fixed arrays of eight trade session items and four price scale items.
    /// TradeSessionCount and PriceScaleCount tell how many of those entries are filled. With Pack =
    /// 4 the double fields are aligned to four bytes, not eight, and the native side must use the
    /// same packing. Name stays a byte array so that non-ANSI names survive marshalling unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_CommodityRoot
    {
        /// <summary>
        /// The commodities exchange
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;

        /// <summary>
        /// The short abbreviation of commodity root
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;

        /// <summary>
        /// The full name of commodity root
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] Name;

        /// <summary>
        /// Trade session count
        /// </summary>
        public Int32 TradeSessionCount;

        /// <summary>
        /// Price scale count
        /// </summary>
        public Int32 PriceScaleCount;

        /// <summary>
        /// Trade session
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Mdcm_TradeSession_Item[] TradeSessions;

        /// <summary>
        /// Price Scale
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Mdcm_PriceScale_Item[] PriceScales;

        /// <summary>
        /// For forex reset action, Target exchange cde
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TargetExchCode;

        /// <summary>
        /// For forex reset action, Target commodity
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TargetCommCode;

        /// <summary>
        /// Contract multiplier
        /// </summary>
        public double ContractMultiplier;

        /// <summary>
        /// Currency
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Currency;

        /// <summary>
        /// Fee
        /// </summary>
        public double Fee;

        /// <summary>
        /// Transaction tax
        /// </summary>
        public double TransactionTax;

        /// <summary>
        /// Board lot
        /// </summary>
        public Int32 BoardLot;

        /// <summary>
        /// Commodity category
        /// </summary>
        public CommodityCategory Category;

        /// <summary>
        /// Utc zone
        /// </summary>
        public short Utc;
    }
}
