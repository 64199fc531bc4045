using System;
using Obretec.Synchro.Model;
using Quanotra.Synchro.Model;
using Quanotra.Synchro.Utility.IO.Model.FileSystem;

namespace Synchro.Model.Example
{
    /// <summary>
    /// Prints this machine's identifier, then the main file, date range and mandate type of each
    /// path given on the command line.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: dotnet run --project example -- <path> [<path> ...]");
                return 1;
            }

            var machineReader = new MachineReader(new LocalFileSystem());
            Console.WriteLine("machine: " + machineReader.MachineId);
            foreach (string path in args)
            {
                DateRange range = FileInfoManager.ExtractLongFileRange(path);
                Console.WriteLine(path);
                Console.WriteLine("  main file: " + FileInfoManager.ExtractMainFile(path));
                Console.WriteLine("  range: " + range.First + " ~ " + range.Last);
                Console.WriteLine("  mandate: " + Utils.EvaluateMandateType(path));
            }
            return 0;
        }
    }
}
