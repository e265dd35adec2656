/*
 * Stand-in for the time server that RewardModel asks for the daily reward's clock (a web page that
 * answers the seconds since the Unix epoch as plain text). A small HTTP server on 127.0.0.1 that
 * answers that path from this machine's clock; the host starts it and points WWW at it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns
{
    public sealed class TimeServer : IDisposable
    {
        public const string Path = "/time/seconds-since-unix-epoch.php";
        private readonly TcpListener _listener;
        private readonly Thread _thread;

        /// <summary>Seconds added to this machine's clock, so that a test can pass a day.</summary>
        public static long OffsetSeconds;

        public TimeServer()
        {
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _thread = new Thread(Serve) { IsBackground = true, Name = "TimeServer" };
            _thread.Start();
        }

        public int Port { get; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? "").Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    bool found = request.Length > 1 && request[0] == "GET" && request[1] == Path;
                    string body = found ? (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + OffsetSeconds).ToString() : "Not Found";
                    string response = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body;
                    byte[] bytes = Encoding.ASCII.GetBytes(response);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
