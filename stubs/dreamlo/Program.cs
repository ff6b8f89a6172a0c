// Stand-in for the online dreamlo leaderboard that soloMenu calls; the game reaches it through the http_proxy setting.
using System;
using System.Threading;

static class Program
{
    // Port: args[0], else env DREAMLO_PORT, else 8087 (0 picks a free port). Runs until the process
    // is killed; end of standard input does not stop it.
    static void Main(string[] args)
    {
        string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("DREAMLO_PORT");
        int port = string.IsNullOrEmpty(portText) ? 8087 : int.Parse(portText);
        DreamloServer server = new DreamloServer(port);
        server.Start();
        Console.WriteLine("dreamlo listening on 127.0.0.1:" + server.Port);
        Console.Out.Flush();
        Thread.Sleep(Timeout.Infinite);
    }
}
