// Stand-in for the server the era asset bundles are downloaded from (AssetBundleManager.m_url): a
// small HTTP server on 127.0.0.1 that the host starts when asked. It serves the files of one folder
// by name at a set number of kilobytes a second, so a download takes time as over a real network;
// a file it lacks is 404. Thread-safe: each request is served on a background thread.
using System;
using System.IO;
using System.Net;
using System.Threading;

public static class BundleServer
{
    static readonly object sync = new object();
    static HttpListener listener;
    static string folder;
    static int bytesPerSecond;

    /// <summary>The base URL while running, else null.</summary>
    public static string BaseUrl { get; private set; }

    /// <summary>Starts serving the files of dir at kilobytes a second (once) and returns the base URL.</summary>
    public static string Start(string dir, float kilobytesPerSecond)
    {
        lock (sync)
        {
            if (listener != null) return BaseUrl;
            folder = dir;
            bytesPerSecond = Math.Max(1, (int)(kilobytesPerSecond * 1024));
            string url;
            listener = Loopback.Start("BundleServer", Send, out url);
            BaseUrl = url;
            return url;
        }
    }

    // The file in chunks of half a kilobyte, each after its share of the second.
    static void Send(HttpListenerContext context)
    {
        HttpListenerResponse response = context.Response;
        try
        {
            string path = Path.Combine(folder, Path.GetFileName(context.Request.Url.LocalPath));
            if (context.Request.HttpMethod != "GET" || !File.Exists(path))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            const int chunk = 512;
            for (int sent = 0; sent < bytes.Length; sent += chunk)
            {
                Thread.Sleep(chunk * 1000 / bytesPerSecond);
                response.OutputStream.Write(bytes, sent, Math.Min(chunk, bytes.Length - sent));
                response.OutputStream.Flush();
            }
            response.Close();
        }
        catch (Exception)
        {
            // The device gave up on the download.
            response.Abort();
        }
    }
}
