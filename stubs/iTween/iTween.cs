// Stand-in for the iTween tweening library (iTween) as the scripts use it: MoveTo with a
// Hashtable of arguments, Hash, EaseType and CameraTexture. A MoveTo adds an iTween component to
// the moved object; each frame it moves the object by Time.deltaTime along the eased path and, at
// the end, places it on the target and sends "oncomplete" by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInSine,
        easeOutSine,
        easeInOutSine,
    }

    // The tween, filled by MoveTo before the first frame.
    Vector3 target;
    float duration = 1f;      // seconds; from "time", or worked out from "speed" at the start
    float speed = -1f;        // units per second when "speed" was given
    float delay;
    EaseType ease = EaseType.easeOutQuad;   // iTween's default ease
    bool isLocal;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;
    bool hasParams;

    Vector3 from;
    float waited;
    float elapsed;
    bool running;
    bool stopped;
    bool configured;          // set by MoveTo; a copy made by Instantiate is not, and removes itself

    /// <summary>True once the delay is over and the object is moving.</summary>
    public bool IsRunning { get { return running && !stopped; } }
    public bool IsFinishedOrStopped { get { return stopped; } }

    /// <summary>Builds a Hashtable from name, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
            throw new ArgumentException("iTween.Hash needs name, value pairs (got an odd count)");
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// Moves target to args["position"] over "time" seconds (or at "speed" units per second) after
    /// "delay" seconds. Keys are read case-insensitively. A later MoveTo on the same object takes
    /// over from this one when it starts moving.
    /// </summary>
    public static iTween MoveTo(GameObject target, Hashtable args)
    {
        if (target == null) throw new ArgumentNullException("target");
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args)
            a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        if (!(a["position"] is Vector3))
            throw new ArgumentException("iTween.MoveTo needs a Vector3 \"position\"");

        iTween t = target.AddComponent<iTween>();
        t.configured = true;
        t.target = (Vector3)a["position"];
        if (a.ContainsKey("time")) t.duration = Convert.ToSingle(a["time"]);
        if (a.ContainsKey("speed")) t.speed = Convert.ToSingle(a["speed"]);
        if (a.ContainsKey("delay")) t.delay = Convert.ToSingle(a["delay"]);
        if (a.ContainsKey("islocal")) t.isLocal = Convert.ToBoolean(a["islocal"]);
        if (a.ContainsKey("easetype")) t.ease = ParseEase(a["easetype"]);
        t.onComplete = a["oncomplete"] as string;
        t.onCompleteTarget = a["oncompletetarget"] as GameObject ?? target;
        t.hasParams = a.ContainsKey("oncompleteparams");
        t.onCompleteParams = a["oncompleteparams"];
        return t;
    }

    static EaseType ParseEase(object value)
    {
        if (value is EaseType) return (EaseType)value;
        EaseType parsed;
        if (value != null && Enum.TryParse(value.ToString(), true, out parsed)) return parsed;
        return EaseType.linear;
    }

    /// <summary>A texture of one colour for camera fades (drawn stretched over the screen).</summary>
    public static Texture2D CameraTexture(Color color)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, color);
        texture.Apply();
        return texture;
    }

    /// <summary>Stops this tween where it is; no oncomplete is sent.</summary>
    public void Stop()
    {
        if (stopped) return;
        stopped = true;
        Destroy(this);
    }

    Vector3 Current
    {
        get { return isLocal ? transform.localPosition : transform.position; }
        set { if (isLocal) transform.localPosition = value; else transform.position = value; }
    }

    void Update()
    {
        if (!configured) Stop();
        if (stopped) return;
        float dt = Time.deltaTime;
        if (!running)
        {
            waited += dt;
            if (waited < delay) return;
            dt = waited - delay;
            Begin();
        }
        elapsed += dt;
        if (elapsed >= duration)
        {
            Current = target;
            Finish();
            return;
        }
        float p = Eased(elapsed / duration);
        Current = from + (target - from) * p;
    }

    void Begin()
    {
        running = true;
        from = Current;
        if (speed > 0f) duration = (target - from).magnitude / speed;
        // This tween now owns the object's movement: any other moving MoveTo gives way.
        foreach (iTween other in GetComponents<iTween>())
            if (other != this && other.IsRunning) other.Stop();
    }

    void Finish()
    {
        stopped = true;
        Destroy(this);
        if (string.IsNullOrEmpty(onComplete) || onCompleteTarget == null) return;
        if (hasParams) onCompleteTarget.SendMessage(onComplete, onCompleteParams);
        else onCompleteTarget.SendMessage(onComplete);
    }

    float Eased(float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return 0.5f * (1f - (float)Math.Cos(t * Math.PI));
            default: return t;
        }
    }
}
