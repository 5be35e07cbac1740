/*
 * Drives the BelteRia RTD server through RtdHost the way worksheet cells do. config.dat is written
 * beside the add-in, and a QuoteServer is passed as the domain through MDC_DOMAIN. One test
 * follows subscriptions, live values, a cleared cell and Excel quitting. One feeds quotations
 * while cells connect. One checks three failed starts, counted in the log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using BelteRia;
using ExcelDna.Integration.Rtd;
using MdcCSApi;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The add-in as Excel drives it: worksheet calls to Beldezo.RTD through XlCall.RTD, with
    /// config.dat and the log beside the add-in.
    /// </summary>
    public class RtdServerTests : IDisposable
    {
        static readonly string dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string config = Path.Combine(dir, "config.dat");
        static readonly string log = Path.Combine(dir, "dna_user_log.log");

        public RtdServerTests()
        {
            // xUnit builds a new instance for each test, so every test starts with no config.dat
            // and an empty log.
            File.Delete(config);
            File.Delete(log);
        }

        public void Dispose()
        {
            // Terminates the servers RtdHost started, so the next test's first call creates and
            // starts a fresh rtd_server.
            RtdHost.Quit();
        }

        static object Cell(string cell, string exchange, string comm, string type)
        {
            RtdHost.Caller = cell;
            // Runs on a task with a 20-second bound, so a call that blocks fails the test instead
            // of hanging it.
            var call = Task.Run(() => my_functions.BeldezoRTD(exchange, comm, type));
            Assert.True(call.Wait(TimeSpan.FromSeconds(20)), "RTD call did not return");
            return call.Result;
        }

        [Fact]
        public void Cells_subscribe_show_live_deal_fields_and_close_with_Excel()
        {
            File.WriteAllLines(config, new[] { "demo", "secret" });
            using (var server = new QuoteServer())
            {
                Environment.SetEnvironmentVariable("MDC_DOMAIN", server.Domain);
                Assert.Equal("新增訂閱商品 TXF, 類別 LastPrice", Cell("A1", "TWF", "TXF", "LastPrice"));
                Assert.Equal("商品已訂閱, 新增訂閱類 TotalVolume", Cell("A2", "TWF", "TXF", "TotalVolume"));
                Assert.Equal("商品已訂閱, 新增訂閱類 Bid", Cell("A3", "TWF", "TXF", "Bid"));
                Assert.Equal("新增訂閱商品 MXF, 類別 Time", Cell("A4", "TWF", "MXF", "Time"));
                Assert.Equal("Registered OnQuotationChange", Cell("A5", "UpdateTime", "", ""));
                Assert.Equal("BeldezoRTD v1.2 release@2017_01_18", Cell("A6", "Version", "", ""));

                // Waits for the third quotes line, whose TotalVolume is 110 and LastPrice 17260.
                // MXF's Time, 84501, comes from the second line.
                QuoteServer.WaitFor(() => "110".Equals(Cell("A2", "TWF", "TXF", "TotalVolume")));
                Assert.Equal("17260", Cell("A1", "TWF", "TXF", "LastPrice"));
                Assert.Equal("110", Cell("A2", "TWF", "TXF", "TotalVolume"));
                Assert.Equal("NA Type", Cell("A3", "TWF", "TXF", "Bid"));
                Assert.Equal("84501", Cell("A4", "TWF", "MXF", "Time"));
                Assert.Matches(@"^update@ \d\d:\d\d:\d\d\.\d{3}$", (string)Cell("A5", "UpdateTime", "", ""));

                var topics = (IList)typeof(rtd_server).GetField("topics", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server());
                // Six cells use six distinct topics. A6 is the only cell on the Version topic, so
                // clearing it disconnects that topic from rtd_server's list.
                Assert.Equal(6, topics.Count);
                RtdHost.Clear("A6");
                Assert.Equal(5, topics.Count);

                RtdHost.Quit();
                // Quitting terminates the server, which closes its session. The next A1 call then
                // starts a new server, which reports TXF as a new subscription again.
                Assert.Empty(Manager.Global.Connections);
                Assert.Equal("新增訂閱商品 TXF, 類別 LastPrice", Cell("A1", "TWF", "TXF", "LastPrice"));
            }
            var lines = File.ReadAllText(log);
            foreach (var step in new[] { "====== ++ ServerStart() ======", "-- ServerStart() success", "++ ConnectData(), topicId:", "++ ServerTerminate()", "-- Close Session" })
            {
                Assert.Contains(step, lines);
            }
        }

        [Fact]
        public void Quotations_update_cells_while_new_cells_connect()
        {
            File.WriteAllLines(config, new[] { "demo", "secret" });
            using (var server = new QuoteServer())
            {
                Environment.SetEnvironmentVariable("MDC_DOMAIN", server.Domain);
                Cell("A1", "TWF", "TXF", "LastPrice");
                var rtd = Server();
                // Built without its constructor, so no native memory is read; only Commodity is
                // set.
                var quote = (Mdcs_Quotation)FormatterServices.GetUninitializedObject(typeof(Mdcs_Quotation));
                typeof(Mdcs_Quotation).GetProperty("Commodity").SetValue(quote, "TXF");
                var stop = new ManualResetEventSlim();
                var feed = Task.Run(() => { while (!stop.IsSet) { rtd.delegate_OnQuotationChange(quote, QuotationState.Realtime); Thread.Yield(); } });
                // Half the cells join the TXF subscription and half add new commodities, each with
                // its own type, while the feed keeps delivering TXF quotations. There are no
                // assertions: the test passes when no cell call throws and the feed throws nothing
                // that Wait would rethrow.
                for (int i = 0; i < 200; ++i) { Cell("B" + i, "TWF", i % 2 == 0 ? "TXF" : "C" + i, "Volume" + i); }
                stop.Set();
                feed.Wait();
            }
        }

        [Fact]
        public void Start_fails_without_config_dat_with_a_malformed_expiry_line_or_a_refused_logon()
        {
            Assert.Equal(RtdHost.ErrorValue, Cell("A1", "TWF", "TXF", "LastPrice"));
            // RtdHost stores a failed server as null and returns ErrorValue without retrying. So
            // Quit must run before each new attempt.
            RtdHost.Quit();
            File.WriteAllLines(config, new[] { "demo", "secret", "not-a-date" });
            Assert.Equal(RtdHost.ErrorValue, Cell("A1", "TWF", "TXF", "LastPrice"));
            RtdHost.Quit();
            // An empty id: config.dat is read, but the server answers the logon with FAIL.
            File.WriteAllLines(config, new[] { "", "secret" });
            using (var server = new QuoteServer())
            {
                Environment.SetEnvironmentVariable("MDC_DOMAIN", server.Domain);
                Assert.Equal(RtdHost.ErrorValue, Cell("A1", "TWF", "TXF", "LastPrice"));
            }
            // Each of the three failed starts writes exactly one such log line.
            Assert.Equal(3, File.ReadAllLines(log).Count(l => l.EndsWith("-- ServerStart() fail")));
        }

        static rtd_server Server()
        {
            // RtdHost's private server map is keyed by progID, which is the full name of the
            // server type.
            var servers = (IDictionary)typeof(RtdHost).GetField("servers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return (rtd_server)servers["BelteRia.rtd_server"];
        }
    }
}
