/*
 * Tests two copies of native data: MdcmCommodity reading a struct from unmanaged memory, and a
 * binary-serialized Commodity that loses its native pointer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using MdcCSApi;
using Xunit;

namespace Tests
{
    public class CommodityTests
    {
        [Fact]
        public void MdcmCommodity_copies_the_depth_dock_count()
        {
            // CommodityName gets a 96-byte array so StructureToPtr has bytes to write for the
            // name. DepthDeep = 5 is the value traced back out.
            var native = new Mdcm_Commodity { CommodityName = new byte[96], DepthDeep = 5 };
            var ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Mdcm_Commodity)));
            try
            {
                Marshal.StructureToPtr(native, ptr, false);
                Assert.Equal(5, new MdcmCommodity(null, ptr).DepthDeep);
            }
            finally { Marshal.FreeHGlobal(ptr); }
        }

        [Fact]
        public void A_serialized_copy_of_a_Commodity_does_not_share_its_native_block()
        {
            var original = new Commodity { Code = "TXF", ptr_ = Marshal.AllocHGlobal(16) };
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, original);
            stream.Position = 0;
            var copy = (Commodity)new BinaryFormatter().Deserialize(stream);
            Assert.Equal("TXF", copy.Code);
            // The pointer comes back as IntPtr.Zero, so the copy never refers to the original's
            // native block.
            Assert.Equal(IntPtr.Zero, copy.ptr_);
        }
    }
}
