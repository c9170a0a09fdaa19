using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AlarmCenter.Services.ALTEREL.Domain.Communication
{
    /// <summary>
    /// Listens on a TCP port for messages of one line each, one per connection. Each message is
    /// handed to PlaintextReceived, whose handler may answer on the connection; the connection is
    /// closed once the handler returns.
    /// </summary>
    public class AsyncTcpServer : DisposableObject
    {
        readonly TcpListener listener;

        public AsyncTcpServer(int port)
        {
            listener = new TcpListener(IPAddress.Any, port);
        }

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public event EventHandler<TcpDatagramReceivedEventArgs<string>> PlaintextReceived;

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await listener.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        return; // the listener was stopped
                    }
                    _ = Task.Run(() => Receive(client));
                }
            });
        }

        void Receive(TcpClient client)
        {
            using (client)
            {
                string text = new StreamReader(client.GetStream(), Encoding).ReadLine();
                if (text != null)
                    PlaintextReceived?.Invoke(this, new TcpDatagramReceivedEventArgs<string>(client, text));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                listener.Stop();
        }
    }

    public class TcpDatagramReceivedEventArgs<T> : EventArgs
    {
        public TcpDatagramReceivedEventArgs(TcpClient tcpClient, T datagram)
        {
            TcpClient = tcpClient;
            Datagram = datagram;
        }

        /// <summary>
        /// The connection the message came on, open for the answer.
        /// </summary>
        public TcpClient TcpClient { get; }

        public T Datagram { get; }
    }
}
