// Stand-in for the game's version server (http://server.example:8000), reached through http_proxy.
// dotnet run --project stubs/GameServer -- LATEST [PORT]: /version/check?channel=C&version=V answers
// {"error":0,"type":T,"body":{"url":...,"message":...}}, T = 1 when V differs from LATEST, else 0.
using System;
using System.Net;
using System.Text;
using System.Text.Json;

static class Program
{
    static void Main(string[] args)
    {
        string latest = args[0];
        int port = args.Length > 1 ? int.Parse(args[1]) : 8000;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer " + latest + " on port " + port);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            Console.WriteLine(request.HttpMethod + " " + request.Url);
            string json = null;
            if (request.Url.AbsolutePath == "/version/check")
            {
                int type = request.QueryString["version"] == latest ? 0 : 1;
                var body = new { url = "http://server.example:8000/download/" + latest, message = type == 1 ? "new version " + latest : "up to date" };
                json = JsonSerializer.Serialize(new { error = 0, type, body });
            }
            context.Response.StatusCode = json == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(json ?? "");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
