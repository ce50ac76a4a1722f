// Stand-in for Microsoft SQL Server.
// Usage: dotnet run --project stubs/SqlServer -- <port> <sqlite file> [script.sql ...]
// Runs the scripts (batches split on GO lines), then serves TDS on 127.0.0.1:<port> until stopped.
using System;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: <port> <sqlite file> [script.sql ...]");
                return 2;
            }
            TdsServer server = new TdsServer(args[1]);
            for (int i = 2; i < args.Length; i++)
                server.RunScript(File.ReadAllText(args[i]));
            int port = server.Start(int.Parse(args[0]));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + " over " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
