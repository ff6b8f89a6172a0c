// Stand-in for the online dreamlo leaderboard that soloMenu calls; the game reaches it through the http_proxy setting.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// In-memory leaderboard server on 127.0.0.1: one board per key, one entry per name. It accepts
/// proxy-style request lines (absolute URL) as well as plain paths, one request per connection.
/// </summary>
public class DreamloServer
{
    class Entry
    {
        public string Name, Text, Date;
        public int Score, Seconds;
    }

    readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();
    readonly TcpListener listener;

    /// <summary>The port listened on; with port 0 this is the free port picked, once Start has run.</summary>
    public int Port { get; private set; }

    public DreamloServer(int port)
    {
        Port = port;
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public void Start()
    {
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Thread t = new Thread(AcceptLoop);
        t.IsBackground = true;
        t.Start();
    }

    public void Stop()
    {
        listener.Stop();
    }

    void AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return; // listener stopped
            }
            ThreadPool.QueueUserWorkItem(_ => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        try
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 10000;
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                string line;
                do
                {
                    line = reader.ReadLine(); // headers are not used
                } while (!string.IsNullOrEmpty(line));
                if (requestLine == null)
                    return;

                int status;
                string type = "text/plain";
                string body = Handle(requestLine, out status, ref type);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : "Not Found";
                string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
                    + "Content-Type: " + type + "; charset=utf-8\r\n"
                    + "Content-Length: " + bytes.Length + "\r\n"
                    + "Connection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                client.Client.Shutdown(SocketShutdown.Send);
            }
        }
        catch (Exception)
        {
            // a broken or timed-out connection is dropped
        }
    }

    string Handle(string requestLine, out int status, ref string type)
    {
        status = 404;
        string[] parts = requestLine.Split(' ');
        if (parts.Length < 2 || parts[0] != "GET")
            return "Not found";

        // "http://host/path?query" (proxy form) or "/path?query"
        string target = parts[1];
        int scheme = target.IndexOf("://", StringComparison.Ordinal);
        if (scheme >= 0)
        {
            int slash = target.IndexOf('/', scheme + 3);
            target = slash < 0 ? "/" : target.Substring(slash);
        }
        int query = target.IndexOf('?');
        if (query >= 0)
            target = target.Substring(0, query);

        // Split first, then decode, so an escaped '/' stays inside its segment.
        string[] seg = target.Split('/').Select(Uri.UnescapeDataString).ToArray();
        // seg[0] is "" (before the leading '/'), seg[1] "lb", seg[2] the key, seg[3] the action
        if (seg.Length < 4 || seg[0] != "" || seg[1] != "lb")
            return "Not found";
        string key = seg[2], action = seg[3];

        lock (boards)
        {
            List<Entry> board;
            if (!boards.TryGetValue(key, out board))
            {
                board = new List<Entry>(); // kept only once something is added
                if (action == "add")
                    boards[key] = board;
            }

            if (action == "add" && seg.Length >= 6 && seg.Length <= 8)
            {
                int score, seconds = 0;
                if (!int.TryParse(seg[5], NumberStyles.Integer, CultureInfo.InvariantCulture, out score)
                    || (seg.Length > 6 && !int.TryParse(seg[6], NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds)))
                {
                    status = 400;
                    return "Bad score or seconds";
                }
                Entry e = new Entry
                {
                    Name = seg[4], Score = score, Seconds = seconds, Text = seg.Length > 7 ? seg[7] : "",
                    Date = DateTime.UtcNow.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture),
                };
                int old = board.FindIndex(x => x.Name == e.Name);
                if (old >= 0)
                    board[old] = e; // same name: replaced in place
                else
                    board.Add(e);
                status = 200;
                return "OK";
            }

            if (action == "pipe-get" && seg.Length == 5)
            {
                status = 200;
                List<Entry> sorted = Sorted(board);
                int index = sorted.FindIndex(x => x.Name == seg[4]);
                if (index < 0)
                    return "";
                Entry e = sorted[index];
                return e.Name + "|" + e.Score + "|" + e.Seconds + "|" + e.Text + "|" + e.Date + "|" + index;
            }

            if (action == "json" && seg.Length == 4)
            {
                status = 200;
                type = "application/json";
                MemoryStream ms = new MemoryStream();
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
                {
                    w.WriteStartObject();
                    w.WriteStartObject("dreamlo");
                    w.WriteStartObject("leaderboard");
                    w.WriteStartArray("entry");
                    foreach (Entry e in Sorted(board))
                    {
                        w.WriteStartObject();
                        w.WriteString("name", e.Name);
                        w.WriteString("score", e.Score.ToString(CultureInfo.InvariantCulture));
                        w.WriteString("seconds", e.Seconds.ToString(CultureInfo.InvariantCulture));
                        w.WriteString("text", e.Text);
                        w.WriteString("date", e.Date);
                        w.WriteEndObject();
                    }
                    w.WriteEndArray();
                    w.WriteEndObject();
                    w.WriteEndObject();
                    w.WriteEndObject();
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
        return "Not found";
    }

    // Highest score first; equal scores keep insertion order (OrderByDescending is stable).
    static List<Entry> Sorted(List<Entry> board)
    {
        return board.OrderByDescending(x => x.Score).ToList();
    }
}
