using System;

namespace MdcCSApi
{
    /// <summary>
    /// Mdc API Result Define
    /// </summary>
    internal enum Result
    {
        /// <summary>
        /// Buffer not enough
        /// </summary>
        BufferNotEnough = -11,

        /// <summary>
        /// Already exist
        /// </summary>
        AlreadyExist = -10,

        /// <summary>
        /// Request denied
        /// </summary>
        RequestDenied = -9,

        /// <summary>
        /// Unsubscribe not exist
        /// </summary>
        UnsubscribeNotExist = -8,

        /// <summary>
        /// Realtime subscribe fail
        /// </summary>
        SubscribeDenied = -7,

        /// <summary>
        /// The API Function is not implemented
        /// </summary>
        MissImplement = -6,

        /// <summary>
        /// The RequestId is invalid
        /// </summary>
        InvalidRId = -5,

        /// <summary>
        /// InvalidArgument
        /// </summary>
        InvalidArgument = -4,

        /// <summary>
        /// Seesion is not established
        /// </summary>
        SessionNotComplete = -3,

        /// <summary>
        /// Seesion is not exist
        /// </summary>
        SessionNotExist = -2,

        /// <summary>
        /// failed
        /// </summary>
        Fail = -1,

        /// <summary>
        /// Success
        /// </summary>
        Success = 0,

        /// <summary>
        /// RealtimeQuotation Request is been subscribe
        /// </summary>
        SubscribeExist = 1,
    }
}
