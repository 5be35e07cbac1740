using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Exchange holiday flag definition
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_Holiday
    {
        /// <summary>
        /// The unique id, hash by abbr
        /// </summary>
        public long Uid;

        /// <summary>
        /// The short abbreviation of holiday
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;

        /// <summary>
        /// The holiday year
        /// </summary>
        public ushort Year;

        /// <summary>
        /// The day flag. Starting on the first day of th year, using 'T' for tradable or 'H' for holiday 
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 372)]
        public HolidayFlag[] Flag;
    }
}
