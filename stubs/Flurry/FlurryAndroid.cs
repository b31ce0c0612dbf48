// Stand-in for the Flurry Analytics Android plug-in (FlurryAndroid). There is no analytics
// server: the session start and every event are written as a "Flurry: ..." line to the engine log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    static void Write(string line)
    {
        if (Engine.Log != null) Engine.Log("Flurry: " + line);
    }

    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
    {
        Write("session started (key " + apiKey + ")");
    }

    public static void setLogEnabled(bool enable)
    {
        Write("log " + (enable ? "enabled" : "disabled"));
    }

    public static void logEvent(string eventName)
    {
        Write(eventName);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Write(eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }
}
