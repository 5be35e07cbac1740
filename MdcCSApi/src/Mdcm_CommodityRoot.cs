using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Commodity Root is the most basic trade commoodity type on speciflc exchange
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_CommodityRoot
    {
        /// <summary>
        /// The unique id, hash by exchange abbr and commodity code
        /// </summary>
        public long Uid;

        /// <summary>
        /// Which exchange is owned to
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Exch;

        /// <summary>
        /// The short abbreviation of commodity root
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;

        /// <summary>
        /// The commoodity category definition
        /// </summary>
        public CommodityCategory Category;

        /// <summary>
        /// The full name of commodity root
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] Name;

        /// <summary>
        /// Daily to limit the up and down
        /// </summary>
        public double DailyLimit;

        /// <summary>
        /// Transation exchange abbreviation
        /// otme.tw, tse.jp, nyf.us, lme.uk
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;

        /// <summary>
        /// The holiday
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string HolidayAbbr;

        /// <summary>
        /// This commodity root currency
        /// usd, twd, jpy
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        public string Currency;

        /// <summary>
        /// The Trade session
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TradeSessionAbbr;

        /// <summary>
        /// The price scale
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string PriceScaleAbbr;

        /// <summary>
        /// The forex reset contract method
        /// </summary>
        public ContractMode ContractMode;

        /// <summary>
        /// Target(Forex Reset) exchaneg abbreviation
        /// otme.tw, tse.jp, nyf.us, lme.uk
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string TargetExchAbbr;

        /// <summary>
        /// Target (Forex reset) Commodity Code 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string TargetCommCode;
    }
}
