using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Trade session
    /// </summary>
    public enum TradeSessionKind : int
    {
        /// <summary>
        ///Normal trade session
        /// </summary>
        Normal = 0,

        /// <summary>
        /// T+1 trade session, After normal trade session, Will be added additional trade session
        /// </summary>
        T1 = 1,

        /// <summary>
        /// Testing
        /// </summary>
        Testing = 2
    }

    /// <summary>
    /// Exchange trading day setting 
    ///
    /// TW(TAIFEX (08:45-13:45)        JP(TSE: 09:00-11:30| 12:30-15:00)
    /// US(CME: 18:00-17:00)           UK(LME: 09:00-12:42|17:00-19:25)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_TradeSession
    {
        /// <summary>
        /// The unique id by hash exch and abbr
        /// </summary>
        public long Uid;

        /// <summary>
        /// The exchange abbreviation
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Exch;

        /// <summary>
        /// The short abbreviation of trade session
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
        public string Abbr;

        /// <summary>
        /// Trade session definition detail
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] Description;

        /// <summary>
        /// This trade session is in Utc zone
        /// </summary>
        public short Utc;

        /// <summary>
        /// How many count in sub-item 
        /// </summary>
        public int Count;

        /// <summary>
        /// Trade session sub-item
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Mdcm_TradeSession_Item[] Item;
    }

    /// <summary>
    /// Trade session sub item
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_TradeSession_Item
    {
        /// <summary>
        /// The trade session kind
        /// </summary>
        public TradeSessionKind Kind;

        /// <summary>
        /// The open time if format to 'hhmmss'
        /// </summary>
        public short OpenMinute;

        /// <summary>
        /// The close time if format to 'hhmmss'
        /// </summary>
        public short CloseMinute;
    }
}
