// Stands in for the imagery providers' servers (subscription services, time server, tile
// servers): started by hand, it serves until it is stopped (Ctrl+C).
using System;
using System.Threading;

namespace ImageryService
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ImageryService.exe <tiles folder> [<service address, default " + ImageryServer.DefaultServicePrefix
                    + ">] [<tile address, default " + ImageryServer.DefaultTilePrefix + ">] [<time port, default " + ImageryServer.DefaultTimePort + ">]");
                return 2;
            }
            ImageryServer server = new ImageryServer(args[0],
                args.Length > 1 ? args[1] : ImageryServer.DefaultServicePrefix,
                args.Length > 2 ? args[2] : ImageryServer.DefaultTilePrefix,
                args.Length > 3 ? int.Parse(args[3]) : ImageryServer.DefaultTimePort);
            server.Start();
            Console.WriteLine("Subscription services at {0}, tiles of {1} at {2}, time on UDP port {3}",
                server.ServicePrefix, args[0], server.TilePrefix, server.TimePort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
