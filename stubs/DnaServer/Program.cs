// Stand-in for the DNA server: starts it from the command line.
using System;
using System.Threading;

namespace DnaServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: DnaServer.exe <port> <folder> <user>:<password>:<full name> ...");
                return 2;
            }
            DnaServer server = new DnaServer(int.Parse(args[0]), args[1]);
            for (int i = 2; i < args.Length; i++)
            {
                string[] user = args[i].Split(new[] { ':' }, 3);
                server.AddUser(user[0], user[1], user[2]);
            }
            server.Start();
            Console.WriteLine("DNA server stand-in on http://127.0.0.1:{0}/, files in {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
