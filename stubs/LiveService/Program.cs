// Starts the stand-in for the geocaching "Live" web service (see LiveServer) from the command line:
//   mono LiveService.exe [--address http://localhost:8766/Live/] caches.gpx [more.gpx | folder ...]
// The default address is the one 019_MapSend/app.config gives the endpoint CustomBinding_ILive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace LiveService
{
    public static class Program
    {
        public const string DefaultAddress = "http://localhost:8766/Live/";

        public static int Main(string[] args)
        {
            string address = DefaultAddress;
            List<string> files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--address" && i + 1 < args.Length)
                    address = args[++i];
                else if (Directory.Exists(args[i]))
                    files.AddRange(Directory.GetFiles(args[i], "*.gpx"));
                else
                    files.Add(args[i]);
            }
            if (files.Count == 0)
            {
                Console.Error.WriteLine("usage: LiveService.exe [--address " + DefaultAddress + "] caches.gpx [more.gpx | folder ...]");
                return 2;
            }

            using (LiveServer server = new LiveServer(address, files))
            {
                server.Start();
                Console.WriteLine("Live service at " + server.Address + " (" + files.Count + " pocket queries); Ctrl+C stops it.");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
