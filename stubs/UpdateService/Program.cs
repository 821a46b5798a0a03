// Stands in for the vendor's update web service: started by hand, it serves a folder of update
// packages until it is stopped (Ctrl+C).
using System;
using System.Threading;

namespace UpdateService
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateService.exe <packages folder> [<address, default " + UpdateServer.DefaultPrefix + ">]");
                return 2;
            }
            UpdateServer server = new UpdateServer(args[0], args.Length > 1 ? args[1] : UpdateServer.DefaultPrefix);
            server.Start();
            Console.WriteLine("Serving the update packages in {0} at {1}Service.asmx", args[0], server.Prefix);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
