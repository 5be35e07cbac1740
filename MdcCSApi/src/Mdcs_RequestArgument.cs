using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Quotation type
    /// </summary>
    [Flags]
    public enum QuotationType
    {
        /// <summary>
        /// All is -1, which sets every bit. It therefore also matches any type bits added later.
        /// </summary>
        Deal = 0x0001,
        Depth = 0x0002,
        All = -1
    }

    /// <summary>
    /// Quotation state
    /// </summary>
    [Flags]
    public enum QuotationState
    {
        /// <summary>
        /// 最前面連線有時會Feedback多筆資料同步用
        /// </summary>
        Snapshot = 0x0001,

        /// <summary>
        /// 盤中實時報價
        /// </summary>
        Realtime = 0x0002,

        /// <summary>
        /// 交易所下架
        /// </summary>
        LastRecord = 0x10000
    }

    /// <summary>
    /// Response data type
    /// </summary>
    public enum ResponseDataType
    {
        /// <summary>
        /// These are plain values, not flags, so they cannot be combined. Candlestick is 3, which
        /// is not Tick | Depth.
        /// </summary>
        Tick = 0x01,
        Depth = 0x02,
        Candlestick = 0x03
    }

    /// <summary>
    /// The string fields are fixed-size ANSI buffers of 24 and 32 characters. Longer codes are cut
    /// off when marshalled, and with ByValTStr one slot is taken by the terminator. DockValue is
    /// read according to DockMode, and per its comment the level count runs from 0 (none) to 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_RequestArgument
    {
        /// <summary>
        /// 請求編號
        /// </summary>
        public UInt32 RequestId;

        /// <summary>
        /// 交易所代號
        /// </summary>       
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string ExchangeAbbr;

        /// <summary>
        /// 商品代碼
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string CommodityCode;

        /// <summary>
        /// 查詢資料種類
        /// </summary>
        public DataType DataType;

        /// <summary>
        /// 參數種類(內盤:0檔數,外盤:Tick数/分鐘單位)
        /// </summary>
        public DockMode DockMode;

        /// <summary>
        /// 即時報價自動訂閱
        /// </summary>
        public Int32 Realtime;

        /// <summary>
        /// 報價檔數(0:無 1~20:檔)或tick/分鐘時為自動訂閱Tick類型
        /// </summary>
        public Int32 DockValue;

        /// <summary>
        /// 查詢條件
        /// </summary>
        public Condition Condition;

        /// <summary>
        /// 查詢起始日
        /// </summary>
        public Int32 StartDate;

        /// <summary>
        /// 查詢起始時間
        /// </summary>
        public Int32 StartTime;
   
        /// <summary>
        /// 查詢結束日
        /// </summary>
        public Int32 EndDate;
   
        /// <summary>
        /// 查詢結束時間
        /// </summary>
        public Int32 EndTime;
    }
}
