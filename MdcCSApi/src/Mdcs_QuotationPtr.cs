/*
 * Holds native pointers to one quotation's exchange, commodity and basic, deal and depth records,
 * plus its UniqueID.
 */
using System;
using System.Runtime.InteropServices;

namespace MdcCSApi
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    internal struct Mdcs_QuotationPtr
    {
        public IntPtr Exchange;
        public IntPtr Commodity;
        public uint UniqueID;

        public IntPtr Basic;
        public IntPtr Deal;
        public IntPtr Depth;
    }
}
