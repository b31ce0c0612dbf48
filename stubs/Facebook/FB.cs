// Stand-in for the Facebook Unity SDK (FB, FBResult, InitDelegate, HideUnityDelegate,
// FacebookDelegate, HttpMethod). Facebook is not reachable here, so the SDK talks to a local
// account: login signs in the local user "local-fb-user", the Graph call "me?fields=..." answers
// from the local profile, and feed posts are recorded in FB.Posts. Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod
{
    GET,
    POST,
    DELETE,
}

/// <summary>The answer to a call: Text on success, Error (and no Text) on failure.</summary>
public class FBResult
{
    public FBResult(string text, string error = null) { Text = text; Error = error; }
    public string Text { get; private set; }
    public string Error { get; private set; }
    public override string ToString() { return Error != null ? "error: " + Error : Text; }
}

/// <summary>One recorded feed post.</summary>
public class FBFeedPost
{
    public string PostId, ToId, Link, LinkName, LinkCaption, LinkDescription, Picture, MediaSource,
        ActionName, ActionLink, Reference;
    public Dictionary<string, string[]> Properties;
}

public static class FB
{
    /// <summary>The local user's profile, as the Graph API would give it; the host may change it.</summary>
    public static readonly Dictionary<string, string> Profile = new Dictionary<string, string>
    {
        { "id", "local-fb-user" },
        { "name", "Local Player" },
        { "email", "local-player@localhost" },
        { "gender", "" },
        { "birthday", "" },
    };

    /// <summary>Every feed post made, oldest first.</summary>
    public static readonly List<FBFeedPost> Posts = new List<FBFeedPost>();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        Engine.Post(() =>
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        });
    }

    static void RequireInit()
    {
        if (!IsInitialized)
            throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
    }

    static void Answer(FacebookDelegate callback, FBResult result)
    {
        if (callback != null) Engine.Post(() => callback(result));
    }

    /// <summary>Logs the local user in; IsLoggedIn turns true when the answer comes (next frame).</summary>
    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        RequireInit();
        Engine.Post(() =>
        {
            IsLoggedIn = true;
            UserId = Profile["id"];
            if (callback != null)
                callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object>
                {
                    { "is_logged_in", true }, { "user_id", UserId }, { "granted_scopes", scope ?? "" },
                })));
        });
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = "";
    }

    /// <summary>A Graph API call. Only reading the user's own profile ("me", "me?fields=a,b") is served.</summary>
    public static void API(string query, HttpMethod method, FacebookDelegate callback = null,
        Dictionary<string, string> formData = null)
    {
        RequireInit();
        if (!IsLoggedIn)
        {
            Answer(callback, new FBResult(null, "An active access token must be used to query information about the current user."));
            return;
        }
        string path = query ?? "";
        string fields = "id,name";
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            foreach (string part in path.Substring(q + 1).Split('&'))
                if (part.StartsWith("fields=")) fields = Uri.UnescapeDataString(part.Substring(7));
            path = path.Substring(0, q);
        }
        path = path.Trim('/');
        if (method != HttpMethod.GET || (path != "me" && path != Profile["id"]))
        {
            Answer(callback, new FBResult(null, "Unsupported " + method + " request: " + query));
            return;
        }
        Dictionary<string, string> answer = new Dictionary<string, string>();
        foreach (string f in fields.Split(','))
        {
            string name = f.Trim();
            string value;
            if (Profile.TryGetValue(name, out value)) answer[name] = value;
            else if (name.Length > 0)
            {
                Answer(callback, new FBResult(null, "(#100) Tried accessing nonexisting field (" + name + ")"));
                return;
            }
        }
        Answer(callback, new FBResult(JsonSerializer.Serialize(answer)));
    }

    /// <summary>Posts to the local user's feed: the post is recorded and its id answered.</summary>
    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
        string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
        string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
        FacebookDelegate callback = null)
    {
        RequireInit();
        if (!IsLoggedIn)
        {
            Answer(callback, new FBResult(null, "Feed dialog needs a logged-in user"));
            return;
        }
        FBFeedPost post = new FBFeedPost
        {
            PostId = UserId + "_" + (Posts.Count + 1), ToId = toId, Link = link, LinkName = linkName,
            LinkCaption = linkCaption, LinkDescription = linkDescription, Picture = picture,
            MediaSource = mediaSource, ActionName = actionName, ActionLink = actionLink,
            Reference = reference, Properties = properties,
        };
        Posts.Add(post);
        Answer(callback, new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "post_id", post.PostId } })));
    }
}
