// Stand-in for the game's backend: a static-file HTTP server on 127.0.0.1 that answers a GET with
// the file at the request's path under www/, and 404 otherwise. A request that comes through the
// http_proxy setting names the whole address: its path is used.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class Server
{
    public static void Main(string[] args)
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("HEARTS_PORT") ?? "8080");
        TcpListener listener = Start(port, Path.Combine(AppContext.BaseDirectory, "www"));
        Console.WriteLine("Serving on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Delay(-1).Wait();
    }

    // Serves in the background until the process ends; port 0 takes a free port.
    public static TcpListener Start(int port, string root)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Answer(client, root));
            }
        });
        return listener;
    }

    static void Answer(TcpClient client, string root)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string path = request.Length > 1 ? request[1] : "/";
            if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri))
                path = uri.AbsolutePath;
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
            bool found = request[0] == "GET" && file.StartsWith(Path.GetFullPath(root)) && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
            string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }
    }
}
