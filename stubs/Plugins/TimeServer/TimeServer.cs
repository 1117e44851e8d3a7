// Stand-in for the game's time server: a tiny HTTP server on 127.0.0.1 answering any request with
// {"desc":"<now>"}, the JSON TimeManager reads.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
    /// <summary>The time served; a test may replace it.</summary>
    public static Func<DateTime> Clock = () => DateTime.Now;

    static readonly Lazy<int> port = new Lazy<int>(Listen);

    /// <summary>Starts serving once, on a free port, and returns the port.</summary>
    public static int Start() => port.Value;

    static int Listen()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() => { while (true) Answer(listener.AcceptTcpClient()); }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Answer(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
            string now = Clock().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            byte[] body = Encoding.UTF8.GetBytes("{\"desc\":\"" + now + "\"}");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
