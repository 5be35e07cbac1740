/*
 * Day byte for Mdcm_Holiday.Flag: ASCII 'H' holiday, 'T' tradeday, 0 none.
 */
namespace MdcCSApi
{
    internal enum HolidayFlag : byte
    {
        NotExist = 0,
        Holiday = (byte)'H',
        Tradeday = (byte)'T'
    }
}
