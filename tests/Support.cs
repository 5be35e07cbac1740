/*
 * Runs the quotation server as a separate mono process on a free loopback port, with a temporary
 * quotes file, and offers the polling wait that the tests use. Parallel runs are off because the
 * tests share Manager.Global, RtdHost's static maps, config.dat and MDC_DOMAIN.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The quotation server stand-in, run as its own process on a free local port with a quotes
    /// file written here.
    /// </summary>
    sealed class QuoteServer : IDisposable
    {
        /// <summary>
        /// Two TXF lines and one MXF line. The session and RTD tests expect these exact field
        /// values.
        /// </summary>
        public static readonly string[] Quotes =
        {
            "TWF,TXF,20261213,84500,17250.5,17200,0,862500,862500,17250.5,17200,50,50,90000,1200,1,17250,17251,20,30",
            "TWF,MXF,20261213,84501,17249,17199,1,344980,344980,17249,17199,20,20,40000,300,2,17248,17250,7,13",
            "TWF,TXF,20261213,84502,17260,17200,3,1035600,1898100,17260,17200,60,110,90060,1260,5,17259,17261,25,35",
        };

        readonly Process process;
        readonly string quotesFile = Path.GetTempFileName();
        public readonly string Domain;

        public QuoteServer()
        {
            File.WriteAllLines(quotesFile, Quotes);
            Domain = "127.0.0.1:" + FreePort();
            process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MdcServer.exe"), Domain.Split(':')[1], quotesFile))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its listening line, so the port accepts connections
            // once the constructor returns.
            process.StandardOutput.ReadLine();
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read and then released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            // Polls every 50 ms and returns silently on timeout, leaving the caller's assertions
            // to report the failure.
            while (!condition() && DateTime.Now < end) { Thread.Sleep(50); }
        }

        public void Dispose()
        {
            // Waits for the process to exit before deleting the quotes file it reads.
            if (!process.HasExited) { process.Kill(); }
            process.WaitForExit();
            File.Delete(quotesFile);
        }
    }
}
