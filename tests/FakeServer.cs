using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The maker's web server as the program reaches it, through a proxy on 127.0.0.1: answers
    /// conv.txt and version.txt, and gives its time in the Date header of every answer. Once
    /// disposed, the proxy still points at its closed port, so the server can't be reached.
    /// </summary>
    sealed class FakeServer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Requests = new List<string>();
        public DateTime Time = DateTime.UtcNow;
        public string Version = "2.9";
        public string Conv = "";

        public FakeServer()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch (SocketException) { return; }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    string line = reader.ReadLine();
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    lock (Requests) Requests.Add(line);
                    byte[] body = Encoding.UTF8.GetBytes(line.Contains("/version.txt") ? Version : line.Contains("/conv.txt") ? Conv : "");
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + Time.ToString("R") +
                        "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
