// Stand-in for the remote trading system of the ALTEREL engine (see RemoteSystem.cs).
// Usage: AlterelRemote.exe <port> <data file>; runs until stopped.
using System;
using System.Threading;

namespace AlterelRemote
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: AlterelRemote.exe <port> <data file>");
                Environment.Exit(2);
            }
            new RemoteSystem(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Remote trading system stand-in on 127.0.0.1:{0}, data from {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
