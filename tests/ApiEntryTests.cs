/*
 * Tests ApiEntry helpers and the Manager registry without a server: byte strings cut at NUL,
 * yyyymmdd integers turned into dates, and a session's handle set on registration and cleared on
 * release.
 */
using System;
using System.Text;
using MdcCSApi;
using Xunit;

namespace Tests
{
    public class ApiEntryTests
    {
        [Fact]
        public void FixNull_cuts_a_native_string_at_its_first_NUL()
        {
            // Bytes after the first NUL are dropped. An array with no NUL comes back as the same
            // instance, not a copy.
            Assert.Equal("TAIFEX", Encoding.UTF8.GetString(ApiEntry.FixNull(Encoding.UTF8.GetBytes("TAIFEX\0\0old"))));
            Assert.Empty(ApiEntry.FixNull(new byte[] { 0, 65 }));
            var full = Encoding.UTF8.GetBytes("TXF");
            Assert.Same(full, ApiEntry.FixNull(full));
        }

        [Fact]
        public void YYYYMMDD_dates_convert_and_zero_means_no_date()
        {
            Assert.Equal(new DateTime(2026, 12, 13), ApiEntry.YYYYMMDDtoDate(20261213));
            // Zero maps to DateTime.MinValue in the plain form and to null in the nullable form.
            Assert.Equal(DateTime.MinValue, ApiEntry.YYYYMMDDtoDate(0));
            Assert.Null(ApiEntry.YYYYMMDDtoDateNull(0));
        }

        [Fact]
        public void Manager_registers_a_connection_under_its_handle_until_freed()
        {
            Manager.Global.Initial();
            var session = new MdcSession(false, false);
            Assert.True(Manager.Global.CreateConnection(session, false, false));
            var handle = session.Handle;
            Assert.True(handle > 0);
            Assert.Same(session, Manager.Global.Connections[handle]);

            Manager.Global.FreeConnection(session);
            Assert.Equal(0, session.Handle);
            Assert.False(Manager.Global.Connections.ContainsKey(handle));
            // Freeing an already freed session a second time does no harm and leaves Handle at 0.
            Manager.Global.FreeConnection(session);
            Assert.Equal(0, session.Handle);
        }
    }
}
