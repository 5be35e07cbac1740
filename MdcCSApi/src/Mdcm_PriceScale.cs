using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Price scale kind
    /// </summary>
    public enum PriceScaleKind
    {
        /// <summary>
        /// Defalut
        /// </summary>
        Default = 0,

        /// <summary>
        /// Nearest
        /// </summary>
        Nearest = 1,
    }

    /// <summary>
    /// Flag to indicate how to compare with specify price
    /// </summary>
    public enum ScopeMode
    {
        /// <summary>
        /// Always, the price will be always in this scop
        /// </summary>
        Always = 0,

        /// <summary>
        /// price <= LowerPrice and price > UpperPrice
        /// </summary>
        LExGn = 1,

        /// <summary>
        /// price < LowerPrice and price >= UpperPrice
        /// </summary>
        LxGEn = 2,

        /// <summary>
        /// price > LowerPrice
        /// </summary>
        Gn = 3,

        /// <summary>
        /// price >= LowerPrice
        /// </summary>
        GEn = 4,

        /// <summary>
        /// price <= UpperPrice
        /// </summary>
        LEx = 5,

        /// <summary>
        /// price < Upper
        /// </summary>
        Lx = 6
    }

    /// <summary>
    /// Layout is fixed at sixteen sub-items regardless of Count. Only the first Count entries carry
    /// meaning, and the rest are padding kept so the native record size stays constant.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_PriceScale_Item
    {
        /// <summary>
        /// kind
        /// </summary>
        public PriceScaleKind Kind;

        /// <summary>
        /// How may section in the item
        /// </summary>
        public int Count;

        /// <summary>
        /// The section detail information
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public Mdcm_PriceScale_SubItem[] Item;
    }

    /// <summary>
    /// Price scale (minume movement) sub-item
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcm_PriceScale_SubItem
    {
        /// <summary>
        /// The price scop minimum value
        /// </summary>
        public double ScopeMin;

        /// <summary>
        /// The price scop maximum value
        /// </summary>
        public double ScopeMax;

        /// <summary>
        /// The price scop compare mode
        /// </summary>
        public ScopeMode ScopeMode;

        /// <summary>
        /// Fraction numerator
        /// </summary>
        public int Numerator;

        /// <summary>
        /// Fraction denominator
        /// </summary>
        public int Denominator;

        /// <summary>
        /// Minimum movement limit value unit is (Numerator/Denominator)
        /// </summary>
        public int MinMovement;
    }
}
