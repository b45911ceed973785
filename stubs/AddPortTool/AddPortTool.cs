// Stand-in for the port creation tool (another program) that the LAN setting tool starts as
// AddPortTool.exe beside itself, with the printer's "IP" and MAC. It records the port it was asked
// to make, on its output and as a line in AddPortTool.txt beside it; with no printer, it says so.
using System;
using System.IO;

namespace AddPortTool
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string line = args.Length >= 2
                ? string.Format("port IP_{0} for printer {0} (MAC {1})", args[0], args[1])
                : "started without a printer";
            Console.WriteLine(line);
            // started as "<folder>\AddPortTool.exe" under Mono, the folder ends at the backslash
            string exe = typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar);
            string record = Path.Combine(Path.GetDirectoryName(exe), "AddPortTool.txt");
            File.AppendAllText(record, line + Environment.NewLine);
        }
    }
}
