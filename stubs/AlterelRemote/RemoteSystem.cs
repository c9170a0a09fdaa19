// Stand-in for the remote trading system that the ALTEREL engine (DataEngine) talks to, which
// cannot be had here. It speaks the engine's protocol on loopback: one UTF-8 JSON object per
// connection, ended by a line feed, answered by one line before the connection closes.
// - {"TYPE":"n"} is answered with {"TYPE":"n","DATAS":[...]}, the rows under "n" in the data file;
// - {"TYPE":"PUSH","ADDRESS":a,"PORT":p} registers a listener, answered with {"SUCCESS":true};
// - whenever the data file changes, the data of every type in it is pushed to each listener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AlterelRemote
{
    public sealed class RemoteSystem : IDisposable
    {
        readonly TcpListener server;
        readonly string dataFile;
        readonly List<IPEndPoint> listeners = new List<IPEndPoint>();
        volatile bool stopped;
        string pushedData;

        public RemoteSystem(int port, string dataFile)
        {
            this.dataFile = dataFile;
            server = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            pushedData = File.ReadAllText(dataFile);
            server.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await server.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        return; // stopped
                    }
                    _ = Task.Run(() => Answer(client));
                }
            });
            new Thread(WatchDataFile) { IsBackground = true }.Start();
        }

        void Answer(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var stream = client.GetStream();
                    var request = JObject.Parse(new StreamReader(stream, Encoding.UTF8).ReadLine());
                    string type = (string)request["TYPE"];
                    string reply;
                    if (type == "PUSH")
                    {
                        var listener = new IPEndPoint(IPAddress.Parse((string)request["ADDRESS"]), (int)request["PORT"]);
                        lock (listeners)
                            if (!listeners.Contains(listener))
                                listeners.Add(listener);
                        reply = "{\"SUCCESS\":true}";
                    }
                    else
                    {
                        reply = Message(JObject.Parse(File.ReadAllText(dataFile)), type);
                    }
                    Write(stream, reply);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Request failed: " + ex.Message);
            }
        }

        static string Message(JObject data, string type)
        {
            return new JObject { ["TYPE"] = type, ["DATAS"] = data[type] ?? new JArray() }.ToString(Formatting.None);
        }

        static void Write(Stream stream, string line)
        {
            var buffer = Encoding.UTF8.GetBytes(line + "\n");
            stream.Write(buffer, 0, buffer.Length);
        }

        void WatchDataFile()
        {
            while (!stopped)
            {
                Thread.Sleep(300);
                try
                {
                    string text = File.ReadAllText(dataFile);
                    if (text == pushedData)
                        continue;
                    var data = JObject.Parse(text);
                    pushedData = text;
                    IPEndPoint[] targets;
                    lock (listeners)
                        targets = listeners.ToArray();
                    foreach (var target in targets)
                        foreach (var property in data.Properties())
                            Push(target, Message(data, property.Name));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Push failed: " + ex.Message);
                }
            }
        }

        static void Push(IPEndPoint target, string message)
        {
            using (var client = new TcpClient())
            {
                client.Connect(target);
                var stream = client.GetStream();
                Write(stream, message);
                Console.WriteLine("Pushed to {0}: {1}", target, new StreamReader(stream, Encoding.UTF8).ReadToEnd().Trim());
            }
        }

        public void Dispose()
        {
            stopped = true;
            server.Stop();
        }
    }
}
