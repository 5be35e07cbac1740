// Stand-in for the MDC quotation server: `MdcServer <port> <quotes file>` listens on 127.0.0.1.
// Client lines: `LOGIN <id> <password>`, answered `READY`, or `FAIL <reason>` for an empty id;
// `SUB <exchange> <comm,comm,...>`, answered by `Q <line>` for each quotes-file line of those
// commodities, in file order, 200 ms apart. A quotes-file line is `exchange,commodity,` followed by
// the 18 deal fields in QuotColumnDeal's order.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MdcServer
{
    static class Program
    {
        static string[] quotes;

        static void Main(string[] args)
        {
            quotes = File.ReadAllLines(args[1]).Where(l => l.Trim().Length > 0).ToArray();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("MdcServer listening on 127.0.0.1:{0}", args[0]);
            for (;;)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream);
                var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var parts = line.Split(' ');
                        if (parts[0] == "LOGIN")
                        {
                            lock (writer) { writer.WriteLine(parts.Length > 1 && parts[1].Length > 0 ? "READY" : "FAIL empty id"); }
                        }
                        else if (parts[0] == "SUB" && parts.Length > 2)
                        {
                            var exchange = parts[1];
                            var commodities = parts[2].Split(',');
                            new Thread(() => Send(writer, exchange, commodities)) { IsBackground = true }.Start();
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        static void Send(StreamWriter writer, string exchange, string[] commodities)
        {
            try
            {
                foreach (var quote in quotes)
                {
                    var fields = quote.Split(',');
                    if (fields.Length < 2 || fields[0] != exchange || !commodities.Contains(fields[1])) { continue; }
                    Thread.Sleep(200);
                    lock (writer) { writer.WriteLine("Q " + quote); }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
        }
    }
}
