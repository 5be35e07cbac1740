namespace MdcCSApi
{
    /// <summary>
    /// Specify the forex reset contract methods
    /// </summary>
    public enum ContractMode
    {
        /// <summary>
        /// Zero is the default value of the field, so a record whose reset method was never set
        /// reads as Unknow. The other members take 1 upward in declaration order, so reordering
        /// them changes what the native side's numbers mean.
        /// </summary>
        Unknow = 0,

        /// <summary>
        /// Daily 12:00 am (ET) U.S. 
        /// </summary>
        N12M,

        /// <summary>
        /// Daily 2:00 pm (ET) W.Europe 
        /// </summary>
        N2M_F3S,

        /// <summary>
        /// Daily 3:00 pm (ET) Australia , 11:00 am (ET) New Zealand
        /// </summary>
        N3M_E11M,

        /// <summary>
        /// Daily 12:00 pm (ET) Overnight Rollover NY
        /// </summary>
        N12M_PNY,

        /// <summary>
        /// This forex reset uses complex fundamental methods.  The approximate time of 6:00 pm (ET) or 11:00 pm (Z) Overnight Rollover 
        /// </summary>
        N6M_F6T24MS,     

        /// <summary>
        /// This forex reset uses complex fundamental methods.  The approximate time of 1 pm (ET) Overnight Rollover 
        /// </summary>
        M13456789AB
    }
}
