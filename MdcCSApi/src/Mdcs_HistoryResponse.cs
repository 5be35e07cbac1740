using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// RespDataType tells how to interpret the records behind pData. Count is unsigned and gives
    /// the number of records, so a zero count means pData should not be read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_HistoryResponse
    {
        /// <summary>
        /// Response result ErrorCode
        /// </summary>
        public Int32 ErrorCode;

        /// <summary>
        /// Response result error message
        /// </summary>
        public IntPtr ErrorMessage;

        /// <summary>
        /// Request data type definition
        /// </summary>
        public ResponseDataType RespDataType;

        /// <summary>
        /// Response quotation pointer
        /// </summary>
        public IntPtr pData;        

        /// <summary>
        /// Response quotation count
        /// </summary>
        public UInt32 Count;
    }
}
