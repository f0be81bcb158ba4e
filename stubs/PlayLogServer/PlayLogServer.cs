// Stands in for the play-log server that PlayInfo.submitDto posts to: it takes the form field "dto"
// on a loopback port, keeps and prints each one it receives, and answers "true" only for a received
// dto ("false" when none came).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

public class PlayLogServer
{
    public readonly List<string> Received = new List<string>();
    public readonly string Url;
    readonly HttpListener listener = new HttpListener();

    public PlayLogServer(int port)
    {
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string dto = HttpUtility.ParseQueryString(body)["dto"];
            if (dto != null)
            {
                lock (Received) Received.Add(dto);
                Console.WriteLine("dto: " + dto);
            }
            using (StreamWriter answer = new StreamWriter(context.Response.OutputStream)) answer.Write(dto != null ? "true" : "false");
        }
    }

    // dotnet run --project stubs/PlayLogServer [port]; the port also comes from PLAYLOG_PORT, else 5080.
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PLAYLOG_PORT") ?? "5080";
        PlayLogServer server = new PlayLogServer(int.Parse(port));
        server.Start();
        Console.WriteLine("Play log server at " + server.Url + "; Ctrl+C stops it.");
        Thread.Sleep(Timeout.Infinite);
    }
}
