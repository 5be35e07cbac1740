/*
 * Builds a managed snapshot of a native Mdcm_Commodity structure. Setup reads the structure at the
 * given pointer and copies each field into a property, and it can be called again to refresh the
 * same object. conn_ keeps the session the commodity came from.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    class MdcmCommodity
    {
        internal MdcSession conn_;

        internal MdcmCommodity(MdcSession conn, IntPtr pCommodity)
        {
            conn_ = conn;
            Setup(pCommodity);
        }

        internal void Setup(IntPtr pCommodity)
        {
            // PtrToStructure makes a managed copy of the structure, so the pointer only needs to
            // stay valid during this call.
            var m_Commodity = (Mdcm_Commodity)Marshal.PtrToStructure(pCommodity, typeof(Mdcm_Commodity));
            ExchangeAbbr = m_Commodity.ExchangeAbbr;
            CommodityCode = m_Commodity.CommodityCode;
            // The name bytes are cut at the first zero and decoded as UTF-8, so padding after the
            // terminator does not appear in the string.
            CommodityName = System.Text.Encoding.UTF8.GetString(ApiEntry.FixNull(m_Commodity.CommodityName));
            TradeExchAbbr = m_Commodity.TradeExchAbbr;
            TradeCommCode = m_Commodity.TradeCommCode;
            CommodityCategory = m_Commodity.CommodityCategory;
            CommodityRootAbbr = m_Commodity.CommodityRootAbbr;
            HolidayAbbr = m_Commodity.HolidayAbbr;
            PriceScaleAbbr = m_Commodity.PriceScaleAbbr;
            TradeSessionAbbr = m_Commodity.TradeSessionAbbr;
            // A packed date of zero becomes DateTime.MinValue. Any other value with an invalid
            // month or day makes YYYYMMDDtoDate throw, which aborts Setup partway through.
            CreateDate = ApiEntry.YYYYMMDDtoDate(m_Commodity.CreateDate);
            ExpireDate = ApiEntry.YYYYMMDDtoDate(m_Commodity.ExpireDate);
            DeliveryYM = m_Commodity.DeliveryYM;
            DepthDeep = m_Commodity.DepthDeep;
            RealtimeDataType = m_Commodity.RealtimeDataType;
            HistoryDataType = m_Commodity.HistoryDataType;
            StrikePrice = m_Commodity.StrikePrice;
            CategoryCondition = m_Commodity.CategoryCondition;
        }

        public string ExchangeAbbr { get; internal set; }
        public string CommodityCode { get; internal set; }
        public string CommodityName { get; internal set; }
        public string TradeExchAbbr { get; internal set; }
        public string TradeCommCode { get; internal set; }
        public CommodityCategory CommodityCategory { get; internal set; }
        public string CommodityRootAbbr { get; internal set; }
        public string HolidayAbbr { get; internal set; }
        public string PriceScaleAbbr { get; internal set; }
        public string TradeSessionAbbr { get; internal set; }
        public DateTime CreateDate { get; internal set; }
        public DateTime ExpireDate { get; internal set; }
        /// <summary>
        /// DeliveryYM is copied as the raw packed integer. Unlike the dates above, it is not
        /// converted.
        /// </summary>
        public Int32 DeliveryYM { get; internal set; }
        /// <summary>
        /// The depth dock count.
        /// </summary>
        public Int32 DepthDeep { get; internal set; }
        public DataType RealtimeDataType { get; internal set; }
        public DataType HistoryDataType { get; internal set; }
        public double StrikePrice { get; internal set; }
        public CommodityCategoryCondition CategoryCondition { get; internal set; }
    }
}
