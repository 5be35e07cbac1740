using System.Runtime.InteropServices;

namespace MdcCSApi
{
    /// <summary>
    /// The 64-bit column flag that leads each quotation record; T names the flag enum whose bits
    /// it holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct Mdcs_Quot_FlagBase<T>
    {
        public long Flag;
    }
}
