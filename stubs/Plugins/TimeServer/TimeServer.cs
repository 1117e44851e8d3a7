// Stand-in for the game's time server: a tiny HTTP server on 127.0.0.1 answering any request with
// {"desc":"<now>"}, the JSON TimeManager reads.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
    /// <summary>The time served; a test may replace it.</summary>
    public static Func<DateTime> Clock = () => DateTime.Now;

    static TcpListener listener;

    /// <summary>Starts serving (port 0 picks a free one) and returns the port; a running server keeps its port.</summary>
    public static int Start(int port = 0)
    {
        if (listener == null)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(() => Serve(listener));
        }
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public static void Stop()
    {
        listener?.Stop();
        listener = null;
    }

    static async Task Serve(TcpListener server)
    {
        while (true)
        {
            TcpClient client;
            try { client = await server.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Answer(client));
        }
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
