/*
 * Exposes the worksheet function Beldezo.RTD, which turns its three arguments into an Excel RTD
 * call on the BelteRia.rtd_server ProgID. Each distinct triple becomes one topic whose topicInfo
 * holds exchange, commodity and field, in that order.
 */
using System;
using ExcelDna.Integration;
using System.Runtime.InteropServices;

namespace BelteRia
{
    [Guid("AB2526E0-107B-4F63-894F-60218A0D4AF8")]
    public static class my_functions
    {
        [ExcelFunction(Name = "Beldezo.RTD", Description = "Beldezo RTD Function", Category = "Beldezo RTD Function")]
        public static object BeldezoRTD(string exchange, string comm, string type)
        {
            const string progID = "BelteRia.rtd_server";
            // A null machine name makes Excel use the RTD server on the local computer.
            string machine = null;
            string[] parameters = new string[] { exchange, comm, type };
            return XlCall.RTD(progID, machine, parameters);
        }
    }
}
