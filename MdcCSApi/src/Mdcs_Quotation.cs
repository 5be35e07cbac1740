using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// Managed copy of the quotation that a Mdcs_QuotationPtr points at, valid after the callback.
    /// </summary>
    public class Mdcs_Quotation
    {
        public string Commodity { get; private set; }
        public Mdcs_Quot_Deal Deal { get; private set; }

        internal Mdcs_Quotation(IntPtr cpQuotation)
        {
            var m_Quotation = (Mdcs_QuotationPtr)Marshal.PtrToStructure(cpQuotation, typeof(Mdcs_QuotationPtr));
            this.Commodity = Marshal.PtrToStringAnsi(m_Quotation.Commodity);
            this.Deal = (Mdcs_Quot_Deal)Marshal.PtrToStructure(m_Quotation.Deal, typeof(Mdcs_Quot_Deal));
        }
    }
}
