using System;

namespace MdcCSApi
{
    /// <summary>
    /// Exchange Quote Request order type
    /// </summary>
    [Flags]
    public enum ExchOrderType
    {
        /// <summary>
        /// The exchange can not support order type
        /// </summary>
        None = 0,

        /// <summary>
        /// Specify a Market Order as your order type. Enter an exchange abbreviation from which you want to request a current quote
        /// </summary>
        MarketOrder = 0x0001,

        /// <summary>
        /// Specify a Limit Order as your order type. This order type must be used with the EnterRequest method.
        /// </summary>
        LimitOrder = 0x0002,

        /// <summary>
        /// Specify a Stop Order as your order type. This order type must be used with the EnterRequest method.
        /// </summary>
        StopOrder = 0x0004,

        /// <summary>
        /// Specify a Stop Limit Order as your order type. This order type must be used with the EnterRequest method.
        /// </summary>
        StopLiimit = 0x0008,
    }
}
