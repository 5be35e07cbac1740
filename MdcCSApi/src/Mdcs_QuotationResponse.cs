using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Quotation points to QuotationCount consecutive Mdcs_QuotationPtr records, to be read only
    /// after ErrorCode is checked.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_QuotationResponse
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
        /// Response quotation count
        /// </summary>
        public Int32 QuotationCount;

        /// <summary>
        /// Response quotation pointer
        /// Mdcs_QuotationPtr
        /// </summary>
        public IntPtr Quotation;
    }
}
