// Stand-in for Excel, the host program: `Excel <sheet file> <seconds>` loads the BelteRia add-in
// from its own folder, finds its [ExcelFunction] methods by Name, and treats each line of the sheet
// file as the formula of one cell (A1, A2, ...), such as =Beldezo.RTD("TWF","TXF","LastPrice").
// It recalculates every cell about twice a second for the given seconds, printing each cell whose
// value changed, then clears the cells and quits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using ExcelDna.Integration;
using ExcelDna.Integration.Rtd;

namespace Excel
{
    static class Program
    {
        static void Main(string[] args)
        {
            var addin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BelteRia.dll"));
            var functions = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var method in addin.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)))
            {
                var attribute = method.GetCustomAttribute<ExcelFunctionAttribute>();
                if (attribute != null) { functions[attribute.Name ?? method.Name] = method; }
            }

            var formulas = File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0).ToArray();
            var cells = formulas.Select((f, i) => "A" + (i + 1)).ToArray();
            var values = new object[formulas.Length];
            for (int i = 0; i < formulas.Length; ++i) { Console.WriteLine("{0}: {1}", cells[i], formulas[i]); }

            var end = DateTime.Now.AddSeconds(double.Parse(args[1]));
            do
            {
                for (int i = 0; i < formulas.Length; ++i)
                {
                    RtdHost.Caller = cells[i];
                    var value = Calculate(formulas[i], functions);
                    if (!Equals(value, values[i]))
                    {
                        values[i] = value;
                        Console.WriteLine("{0:HH:mm:ss.fff} {1} = {2}", DateTime.Now, cells[i], value);
                    }
                }
                Thread.Sleep(500);
            } while (DateTime.Now < end);

            foreach (var cell in cells) { RtdHost.Clear(cell); }
            RtdHost.Quit();
        }

        /// <summary>
        /// Evaluates =Name("arg", ...); string arguments only, as the add-in's functions take.
        /// </summary>
        static object Calculate(string formula, Dictionary<string, MethodInfo> functions)
        {
            var call = Regex.Match(formula.Trim(), @"^=([\w.]+)\((.*)\)$");
            MethodInfo method;
            if (!call.Success || !functions.TryGetValue(call.Groups[1].Value, out method)) { return "#NAME?"; }
            var arguments = Regex.Matches(call.Groups[2].Value, "\"((?:[^\"]|\"\")*)\"")
                .Cast<Match>().Select(m => (object)m.Groups[1].Value.Replace("\"\"", "\"")).ToArray();
            if (arguments.Length != method.GetParameters().Length) { return "#VALUE!"; }
            return method.Invoke(null, arguments);
        }
    }
}
