// Stand-in for the game's own web service (the version check getCurrentVersion and the user-info
// upload saveUserDataWS): a small HTTP server on 127.0.0.1 that the host starts. It answers the
// version check from its own settings and records every uploaded form. Any other path is 404.
// Thread-safe: each request is served on a pool thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

public static class GameService
{
    static readonly object sync = new object();
    static HttpListener listener;
    static string currentVersion = "0.0.1", galaxyBuildNo = "0.0.1", iosBuildNo = "0.0.1";
    static readonly List<Dictionary<string, string>> savedUserData = new List<Dictionary<string, string>>();

    /// <summary>The version answered for the Google Play store build.</summary>
    public static string CurrentVersion { get { lock (sync) return currentVersion; } set { lock (sync) currentVersion = value; } }
    /// <summary>The version answered for the Samsung Galaxy store build.</summary>
    public static string GalaxyBuildNo { get { lock (sync) return galaxyBuildNo; } set { lock (sync) galaxyBuildNo = value; } }
    /// <summary>The version answered for the iOS build.</summary>
    public static string IOSBuildNo { get { lock (sync) return iosBuildNo; } set { lock (sync) iosBuildNo = value; } }

    /// <summary>A copy of the forms posted to saveUserDataWS, oldest first.</summary>
    public static List<Dictionary<string, string>> SavedUserData
    {
        get
        {
            lock (sync)
            {
                List<Dictionary<string, string>> copy = new List<Dictionary<string, string>>();
                foreach (Dictionary<string, string> d in savedUserData) copy.Add(new Dictionary<string, string>(d));
                return copy;
            }
        }
    }

    /// <summary>The base URL while running, else null.</summary>
    public static string BaseUrl { get; private set; }

    /// <summary>Starts the server on a free port of 127.0.0.1 (once) and returns its base URL.</summary>
    public static string Start()
    {
        lock (sync)
        {
            if (listener == null)
            {
                string url;
                listener = Loopback.Start("GameService", Serve, out url);
                BaseUrl = url;
            }
            return BaseUrl;
        }
    }

    static void Serve(HttpListenerContext context)
    {
        try
        {
            Handle(context);
        }
        catch (Exception e)
        {
            try { Reply(context, 500, "{\"status\":\"false\",\"error\":" + JsonSerializer.Serialize(e.Message) + "}"); }
            catch (Exception) { }
        }
    }

    static void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string path = request.Url.AbsolutePath.TrimEnd('/');
        bool version = path.EndsWith("/getCurrentVersion"), save = path.EndsWith("/saveUserDataWS");
        if (!version && !save)
        {
            Reply(context, 404, "{\"status\":\"false\",\"error\":\"not found\"}");
            return;
        }
        if (request.HttpMethod != "POST")
        {
            Reply(context, 405, "{\"status\":\"false\",\"error\":\"POST only\"}");
            return;
        }
        string body;
        using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            body = reader.ReadToEnd();
        if (version)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>
            {
                { "status", "true" },
                { "response", new Dictionary<string, string>
                    {
                        { "currentVersion", CurrentVersion }, { "GalaxyBuildNo", GalaxyBuildNo }, { "iOSBuildNo", IOSBuildNo },
                    } },
            };
            Reply(context, 200, JsonSerializer.Serialize(answer));
            return;
        }
        Dictionary<string, string> form = ParseForm(body);
        lock (sync) savedUserData.Add(form);
        Reply(context, 200, "{\"status\":\"true\"}");
    }

    /// <summary>Fields of an application/x-www-form-urlencoded body (how WWWForm posts).</summary>
    static Dictionary<string, string> ParseForm(string body)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in body.Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            string value = eq < 0 ? "" : pair.Substring(eq + 1);
            fields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
        }
        return fields;
    }

    static void Reply(HttpListenerContext context, int status, string json)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(json);
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.OutputStream.Close();
    }
}
