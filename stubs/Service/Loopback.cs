// Part of the stand-in servers (GameService, BundleServer): an HTTP listener on a free port of
// 127.0.0.1; each request is handled on a pool thread.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

static class Loopback
{
    /// <summary>Starts listening and handing requests to handle; url is the base URL.</summary>
    public static HttpListener Start(string name, Action<HttpListenerContext> handle, out string url)
    {
        for (int attempt = 0; ; attempt++)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            try
            {
                listener.Start();
            }
            catch (HttpListenerException)
            {
                listener.Close();
                if (attempt >= 5) throw;
                continue;
            }
            new Thread(() => Serve(listener, handle)) { IsBackground = true, Name = name }.Start();
            return listener;
        }
    }

    static void Serve(HttpListener listener, Action<HttpListenerContext> handle)
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return; // stopped
            }
            ThreadPool.QueueUserWorkItem(_ => handle(context));
        }
    }
}
