/*
 * Drives MdcSession end to end against a QuoteServer process. A subclass records each connection
 * state and quotation that the native callbacks deliver, and the tests poll those records. One
 * test traces a full log-on, subscription and close. The other two check that an empty id ends in
 * LogonFail and that an unused port ends in ConnectFail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MdcCSApi;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A session as a program uses it: the callbacks are recorded for the test to read.
    /// </summary>
    class RecordingSession : MdcSession
    {
        public readonly List<ConnectionState> States = new List<ConnectionState>();
        public readonly List<string> Descriptions = new List<string>();
        public readonly List<Mdcs_Quotation> Quotations = new List<Mdcs_Quotation>();

        public RecordingSession(bool auto_reconnect, bool keep_subscribe) : base(auto_reconnect, keep_subscribe) { }

        protected override void OnConnectionState(ConnectionState state, string description)
        {
            // Locked because the callbacks add to the lists while the test thread reads them.
            // States and descriptions are added together so their indexes line up.
            lock (States) { States.Add(state); Descriptions.Add(description); }
        }

        protected override void OnQuotationChange(Mdcs_Quotation Quotation, QuotationState State)
        {
            lock (Quotations) { Quotations.Add(Quotation); }
        }

        public bool Has(ConnectionState state) { lock (States) { return States.Contains(state); } }
    }

    public class MdcSessionTests
    {
        [Fact]
        public void Start_subscribe_and_close_run_through_the_native_library()
        {
            using (var server = new QuoteServer())
            {
                var session = new RecordingSession(false, false);
                session.Start(server.Domain, "demo", "secret");
                QuoteServer.WaitFor(() => session.Has(ConnectionState.Complete));
                // A successful start reports exactly these five states, in this order.
                Assert.Equal(new[] { ConnectionState.Connecting, ConnectionState.Connected, ConnectionState.Logoning, ConnectionState.LogonOK, ConnectionState.Complete }, session.States.ToArray());
                Assert.Same(session, Manager.Global.Connections[session.Handle]);

                session.QuotationSubscribe("TWF", new[] { "TXF" }, QuotationType.Deal);
                // Of the three quotes-file lines, only the first and third are TWF,TXF. So exactly
                // two quotations arrive, sent 200 ms apart.
                QuoteServer.WaitFor(() => session.Quotations.Count == 2);
                // Each quotation is rebuilt as a quotes-file line, with its fields in the file's
                // order and the two enum fields cast to int. Comparing these lines to the file
                // checks that every deal field round-trips.
                var received = session.Quotations.Select(q => string.Join(",", "TWF", q.Commodity, q.Deal.Date, q.Deal.Time,
                    q.Deal.LastPrice, q.Deal.OpenPrice, (int)q.Deal.TradeCondition, q.Deal.Amount, q.Deal.TotalAmount,
                    q.Deal.HighestPrice, q.Deal.LowestPrice, q.Deal.Volume, q.Deal.TotalVolume, q.Deal.OpenInterest,
                    q.Deal.OutStandingVolume, (int)q.Deal.PriceInDepth, q.Deal.BidPrice, q.Deal.AskPrice, q.Deal.BidVolume, q.Deal.AskVolume));
                Assert.Equal(QuoteServer.Quotes.Where(l => l.StartsWith("TWF,TXF,")), received);

                var handle = session.Handle;
                session.Close();
                // These checks run right after Close with no wait. So UserClose is already
                // reported when Close returns, and the session has left Manager with Handle 0.
                Assert.Equal(ConnectionState.UserClose, session.States.Last());
                Assert.Equal(0, session.Handle);
                Assert.False(Manager.Global.Connections.ContainsKey(handle));
            }
        }

        [Fact]
        public void An_empty_id_gives_LogonFail()
        {
            using (var server = new QuoteServer())
            {
                var session = new RecordingSession(false, false);
                session.Start(server.Domain, "", "secret");
                QuoteServer.WaitFor(() => session.Has(ConnectionState.LogonFail));
                Assert.Equal(ConnectionState.LogonFail, session.States.Last());
                session.Close();
            }
        }

        [Fact]
        public void No_server_gives_ConnectFail()
        {
            var session = new RecordingSession(false, false);
            // FreePort returns a port whose listener was just stopped, so nothing accepts the
            // connection.
            session.Start("127.0.0.1:" + QuoteServer.FreePort(), "demo", "secret");
            QuoteServer.WaitFor(() => session.Has(ConnectionState.ConnectFail));
            Assert.Equal(new[] { ConnectionState.Connecting, ConnectionState.ConnectFail }, session.States.ToArray());
            session.Close();
        }
    }
}
