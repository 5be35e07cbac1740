using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// These values are bit flags and may combine. For example, Update together with Realtime gives
    /// 0x12.
    /// </summary>
    [Flags]
    public enum RespDataStatus
    {
        Open = 0x01,
        Update = 0x02,
        Close = 0x04,
        Realtime = 0x10,
        History = 0x20
    }

    /// <summary>
    /// Normal trade session state
    /// </summary>
    public enum TradeSessionState
    {
        /// <summary>
        /// Stop
        /// </summary>
        Stop = 0,

        /// <summary>
        /// Start
        /// </summary>
        Start = 1,

        /// <summary>
        /// Clear
        /// </summary>
        Clear = 2,

        /// <summary>
        /// Open
        /// </summary>
        Open = 3,

        /// <summary>
        /// Close
        /// </summary>
        Close = 4,

        /// <summary>
        /// Remove
        /// </summary>
        Remove = 9
    }

    /// <summary>
    /// Each bit marks whether the matching field in Mdcs_Quot_Basic carries a value in this
    /// message. Test the bit before trusting the field, since unset fields keep whatever the native
    /// side left there.
    /// </summary>
    [Flags]
    public enum QuotColumnBasic : long
    {
        TsState = 0x00000000000001,
        TradingDay = 0x00000000000002,
        UpperLimitPrice = 0x00000000000004,
        LowerLimitPrice = 0x00000000000008,
        SettlementPrice = 0x00000000000010,
        PreSettlementPrice = 0x00000000000020,
        PreClosePrice = 0x00000000000040,
        PreOpenInterest = 0x00000000000080,
        TsKind = 0x00000000000100,
        ClosePrice = 0x00000000000200,
        ReferencePrice = 0x00000000000400,
    }

    /// <summary>
    /// This struct is public but is still laid out to match native memory with Pack = 4. Adding,
    /// removing or reordering fields breaks marshalling. Per its own comment, a NaN ReferencePrice
    /// means no order can be placed at that price.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct Mdcs_Quot_Basic
    {
        /// <summary>
        /// Basic column flag
        /// </summary>
        public Mdcs_Quot_FlagBase<QuotColumnBasic> _flag;

        /// <summary>
        /// Normal transaction status
        /// </summary>
        public TradeSessionState TsState;

        /// <summary>
        /// Trading day
        /// </summary>
        public int TradingDay;

        /// <summary>
        /// The Highest price that the market index allows for daily price fluctuations
        /// </summary>
        public double UpperLimitPrice;

        /// <summary>
        /// The Lowest price that the market index allows for daily price fluctuations
        /// </summary>
        public double LowerLimitPrice;

        /// <summary>
        /// Settlement price
        /// </summary>
        public double SettlementPrice;

        /// <summary>
        ///  Previous Settlement price
        /// </summary>
        public double PreSettlementPrice;

        /// <summary>
        ///  Previous Closeing price
        /// </summary>
        public double PreClosePrice;

        /// <summary>
        /// Previous day(Time) open interext
        /// </summary>
        public uint PreOpenInterest;

        /// <summary>
        /// Trade session kind
        /// </summary>
        public TradeSessionKind TsKind;

        /// <summary>
        /// Closing price
        /// </summary>
        public double ClosePrice;

        /// <summary>
        /// 成交參考價格(該期為結算參考價格，其他均為品種參考價格)
        /// 成交不足五分時以此價下單(返回NaN時不能下單)  
        /// </summary>
        public double ReferencePrice;
    }
}
