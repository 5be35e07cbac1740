using System;

namespace MdcCSApi
{
    /// <summary>
    /// Each bid price and its volume at the same level share one bit. Setting or testing BidPrice1
    /// is therefore identical to BidVolume1. Levels use bits in pairs: level n has bid bit 2^(2n)
    /// and ask bit 2^(2n+1). For example, level 3 gives bid 0x40 and ask 0x80, and level 20 gives
    /// ask 0x20000000000. Because members share values, Enum.ToString and Enum.GetName may return
    /// either name for a level.
    /// </summary>
    [Flags]
    public enum QuotColumnDepth : long
    {
        Date = 0x00000000000001,        // 日期
        Time = 0x00000000000002,        // 時間
        BidPrice1 = 0x00000000000004,   // 買進價-1
        BidVolume1 = 0x00000000000004,  // 買進量-1
        AskPrice1 = 0x00000000000008,   // 賣出價-1
        AskVolume1 = 0x00000000000008,  // 賣出量-1
        BidPrice2 = 0x00000000000010,   // 買進價-2
        BidVolume2 = 0x00000000000010,  // 買進量-2
        AskPrice2 = 0x00000000000020,   // 賣出價-2
        AskVolume2 = 0x00000000000020,  // 賣出量-2
        BidPrice3 = 0x00000000000040,   // 買進價-3
        BidVolume3 = 0x00000000000040,  // 買進量-3
        AskPrice3 = 0x00000000000080,   // 賣出價-3
        AskVolume3 = 0x00000000000080,  // 賣出量-3
        BidPrice4 = 0x00000000000100,   // 買進價-4
        BidVolume4 = 0x00000000000100,  // 買進量-4
        AskPrice4 = 0x00000000000200,   // 賣出價-4
        AskVolume4 = 0x00000000000200,  // 賣出量-4
        BidPrice5 = 0x00000000000400,   // 買進價-5
        BidVolume5 = 0x00000000000400,  // 買進量-5
        AskPrice5 = 0x00000000000800,   // 賣出價-5
        AskVolume5 = 0x00000000000800,  // 賣出量-5
        BidPrice6 = 0x00000000001000,   // 買進價-6
        BidVolume6 = 0x00000000001000,  // 買進量-6
        AskPrice6 = 0x00000000002000,   // 賣出價-6
        AskVolume6 = 0x00000000002000,  // 賣出量-6
        BidPrice7 = 0x00000000004000,   // 買進價-7
        BidVolume7 = 0x00000000004000,  // 買進量-7
        AskPrice7 = 0x00000000008000,   // 賣出價-7
        AskVolume7 = 0x00000000008000,  // 賣出量-7
        BidPrice8 = 0x00000000010000,   // 買進價-8
        BidVolume8 = 0x00000000010000,  // 買進量-8
        AskPrice8 = 0x00000000020000,   // 賣出價-8
        AskVolume8 = 0x00000000020000,  // 賣出量-8
        BidPrice9 = 0x00000000040000,   // 買進價-9
        BidVolume9 = 0x00000000040000,  // 買進量-9
        AskPrice9 = 0x00000000080000,   // 賣出價-9
        AskVolume9 = 0x00000000080000,  // 賣出量-9
        BidPrice10 = 0x00000000100000,   // 買進價-10
        BidVolume10 = 0x00000000100000,  // 買進量-10
        AskPrice10 = 0x00000000200000,   // 賣出價-10
        AskVolume10 = 0x00000000200000,  // 賣出量-10
        BidPrice11 = 0x00000000400000,   // 買進價-11
        BidVolume11 = 0x00000000400000,  // 買進量-11
        AskPrice11 = 0x00000000800000,   // 賣出價-11
        AskVolume11 = 0x00000000800000,  // 賣出量-11
        BidPrice12 = 0x00000001000000,   // 買進價-12
        BidVolume12 = 0x00000001000000,  // 買進量-12
        AskPrice12 = 0x00000002000000,   // 賣出價-12
        AskVolume12 = 0x00000002000000,  // 賣出量-12
        BidPrice13 = 0x00000004000000,   // 買進價-13
        BidVolume13 = 0x00000004000000,  // 買進量-13
        AskPrice13 = 0x00000008000000,   // 賣出價-13
        AskVolume13 = 0x00000008000000,  // 賣出量-13
        BidPrice14 = 0x00000010000000,   // 買進價-14
        BidVolume14 = 0x00000010000000,  // 買進量-14
        AskPrice14 = 0x00000020000000,   // 賣出價-14
        AskVolume14 = 0x00000020000000,  // 賣出量-14
        BidPrice15 = 0x00000040000000,   // 買進價-15
        BidVolume15 = 0x00000040000000,  // 買進量-15
        AskPrice15 = 0x00000080000000,   // 賣出價-15
        AskVolume15 = 0x00000080000000,  // 賣出量-15
        BidPrice16 = 0x00000100000000,   // 買進價-16
        BidVolume16 = 0x00000100000000,  // 買進量-16
        AskPrice16 = 0x00000200000000,   // 賣出價-16
        AskVolume16 = 0x00000200000000,  // 賣出量-16
        BidPrice17 = 0x00000400000000,   // 買進價-17
        BidVolume17 = 0x00000400000000,  // 買進量-17
        AskPrice17 = 0x00000800000000,   // 賣出價-17
        AskVolume17 = 0x00000800000000,  // 賣出量-17
        BidPrice18 = 0x00001000000000,   // 買進價-18
        BidVolume18 = 0x00001000000000,  // 買進量-18
        AskPrice18 = 0x00002000000000,   // 賣出價-18
        AskVolume18 = 0x00002000000000,  // 賣出量-18
        BidPrice19 = 0x00004000000000,   // 買進價-19
        BidVolume19 = 0x00004000000000,  // 買進量-19
        AskPrice19 = 0x00008000000000,   // 賣出價-19
        AskVolume19 = 0x00008000000000,  // 賣出量-19
        BidPrice20 = 0x00010000000000,   // 買進價-20
        BidVolume20 = 0x00010000000000,  // 買進量-20
        AskPrice20 = 0x00020000000000,   // 賣出價-20
        AskVolume20 = 0x00020000000000,  // 賣出量-20
    }
}
