using System;
using Microsoft.Win32;

[assembly: Xunit.v3.Parallelization(Mode = Xunit.Sdk.ParallelMode.None)]

namespace Tests
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // Every test starts from an empty settings key of this program.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\TelbeNia\Tests", false);
            int result = Xunit.Runner.InProc.SystemConsole.ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Environment.Exit(result);
            return result;
        }
    }
}
