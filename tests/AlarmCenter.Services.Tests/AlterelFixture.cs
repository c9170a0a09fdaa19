using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AlterelRemote;
using Xunit;

namespace AlarmCenter.Services.Tests
{
    /// <summary>
    /// The remote trading system's stand-in on the loopback port of this test assembly's
    /// App.config, serving a copy of its sample data file.
    /// </summary>
    public sealed class AlterelFixture : IDisposable
    {
        /// <summary>
        /// data.json is expected next to the test binaries.
        /// </summary>
        public static readonly string SampleData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
        public readonly int ListenPort = int.Parse(ConfigurationManager.AppSettings["ALTEREL.ListenPort"]);
        /// <summary>
        /// GetTempFileName already creates an empty file, which is why the copy below must allow
        /// overwriting.
        /// </summary>
        public readonly string DataFile = Path.GetTempFileName();
        readonly RemoteSystem remote;

        public AlterelFixture()
        {
            File.Copy(SampleData, DataFile, true);
            // IoC is global: tests that swap the logger put a LoggingService back afterwards.
            IoC.RegisterInstance<ILoggingService>(new LoggingService());
            remote = new RemoteSystem(int.Parse(ConfigurationManager.AppSettings["ALTEREL.RemotePort"]), DataFile);
            remote.Start();
        }

        /// <summary>
        /// Port 0 lets the operating system choose a free loopback port. The listener is stopped
        /// right away and only the number is returned.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Waits up to 15 seconds for the condition.
        /// </summary>
        public static void Until(Func<bool> condition)
        {
            // 150 tries 100 ms apart give the 15 seconds. The assertion checks once more, so a
            // condition that turns true on the last try still passes.
            for (int i = 0; i < 150 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        public void Dispose()
        {
            remote.Dispose();
            File.Delete(DataFile);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("ALTEREL")] share one AlterelFixture, and xunit runs them
    /// one at a time. This matters because they rewrite the same data file and the global logger.
    /// </summary>
    [CollectionDefinition("ALTEREL")]
    public class AlterelCollection : ICollectionFixture<AlterelFixture>
    {
    }
}
