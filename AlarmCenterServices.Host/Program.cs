/*
 * Reads the connection string and both base addresses from the application configuration, opens
 * the host, prints each served address and blocks the main thread until Ctrl+C. Leaving the using
 * block then disposes the host.
 */
using System;
using System.Configuration;
using System.Threading;

namespace AlarmCenter.Services.Host
{
    /// <summary>
    /// The AlarmCenter service host: serves the modules' contracts until stopped with Ctrl+C.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                // Cancelling stops the process from ending at once, so Main can leave the using
                // block and dispose the host.
                e.Cancel = true;
                stopped.Set();
            };

            // A missing AlarmCenter connection string makes the indexer return null, so this line
            // throws before anything is served.
            using (var host = new AlarmCenterHost(ConfigurationManager.ConnectionStrings["AlarmCenter"].ConnectionString))
            {
                foreach (var address in host.Open(new Uri(settings["HttpBaseAddress"]), new Uri(settings["TcpBaseAddress"])))
                    Console.WriteLine("Serving {0}", address);
                Console.WriteLine("Running; stop with Ctrl+C.");
                stopped.WaitOne();
            }
        }
    }
}
