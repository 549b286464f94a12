using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// A tiny HTTP server on the loopback address that answers the game's URLs once GAME_WWW_HOSTS maps
/// their host to it: GETs from a table of paths (404 for the rest), or 200 "ok" to every request when
/// there is no table, as the connection check's site would. A TcpListener, as HttpListener refuses
/// requests whose Host header (the game's host name) is not its own.
/// </summary>
sealed class LocalSite : IDisposable
{
    readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly int port;

    public LocalSite(Dictionary<string, byte[]> files = null)
    {
        m_Listener.Start();
        port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await m_Listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    string path = reader.ReadLine().Split(' ')[1];
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] body = Encoding.ASCII.GetBytes("ok");
                    string status = files == null || files.TryGetValue(path, out body) ? "200 OK" : "404 Not Found";
                    body = body ?? new byte[0];
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        });
    }

    public void Dispose() { m_Listener.Stop(); }
}
