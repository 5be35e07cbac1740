/*
 * Describes a tick (deal) record as a sequential struct matching a native layout, with
 * QuotColumnDeal naming one bit per column and TradeCondition and PriceInDepth typing two of its
 * fields.
 */
using MdcCSApi;
using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// 成交條件
    /// </summary>
    public enum TradeCondition
    {
        Regular = 0,
        ComboToCombo = 1,
        ComboToLeg = 2,
        OddLot = 3,
        NonDirectOffExchange = 4,
        Late = 5,
        Auction = 6,
        DirectOffExchange = 7,
        AutomaticInternalized = 8,
        Overseas = 9
    }

    /// <summary>
    /// Tick 欄位
    /// </summary>
    [Flags]
    public enum QuotColumnDeal : long
    {
        /// <summary>
        /// Each member is a distinct single bit, 0x1 through 0x20000 for 18 columns, so they
        /// combine with | and test with HasFlag.
        /// </summary>
        Date = 0x00000000000001,
        Time = 0x00000000000002,

        LastPrice = 0x00000000000004,
        OpenPrice = 0x00000000000008,
        TradeCondition = 0x00000000000010,
        Amount = 0x00000000000020,
        TotalAmount = 0x00000000000040,
        HighestPrice = 0x00000000000080,
        LowestPrice = 0x00000000000100,
        Volume = 0x00000000000200,
        TotalVolume = 0x00000000000400,
        OpenInterest = 0x00000000000800,
        OutStandingVolume = 0x00000000001000, // 未平倉
        PriceInDepth = 0x00000000002000, // 是否在五檔
        BidPrice = 0x00000000004000, // 成交價(買單)
        AskPrice = 0x00000000008000, // 成交價(賣單)
        BidVolume = 0x00000000010000, //  成交量(買單)
        AskVolume = 0x00000000020000, //  成交量(賣單)
    }

    /// <summary>
    /// Ordered from the bid side (1) through between (3) to the ask side (5); 0 means unknown.
    /// </summary>
    public enum PriceInDepth
    {
        Unknow = 0,

        // 買價
        Bid = 1,

        // 平開價（開之價正好等於五檔買價中間）
        CloseBid = 2,

        // 位於買賣價中間
        Between = 3,

        // 平開價（開之價正好等於五檔賣價中間）
        CloseAsk = 4,

        // 賣價
        Ask = 5
    }

    /// <summary>
    /// Laid out like Mdcs_Quot_Basic: the flag first, then one field per QuotColumnDeal bit in bit
    /// order, packed to 4 as on the native side.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct Mdcs_Quot_Deal
    {
        /// <summary>
        /// With Pack = 4 the doubles sit on 4-byte boundaries, so LastPrice directly follows Time;
        /// reordering or retyping any field shifts later offsets and misreads the native record.
        /// </summary>
        public Mdcs_Quot_FlagBase<QuotColumnDeal> _flag;
        public int Date;
        public int Time;
        public double LastPrice;
        public double OpenPrice;
        /// <summary>
        /// Enum fields marshal as 4-byte ints.
        /// </summary>
        public TradeCondition TradeCondition;
        public double Amount;
        public double TotalAmount;
        public double HighestPrice;
        public double LowestPrice;
        /// <summary>
        /// Volume counts are uint, so values above int.MaxValue stay positive.
        /// </summary>
        public uint Volume;
        public uint TotalVolume;
        public uint OpenInterest;
        public uint OutStandingVolume;
        public PriceInDepth PriceInDepth;
        public double BidPrice;
        public double AskPrice;
        public uint BidVolume;
        public uint AskVolume;
    }
}
