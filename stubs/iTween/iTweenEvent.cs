// Stand-in for iTween's visual-editor component iTweenEvent: a named tween stored on an object,
// with its values (position, time, delay, easetype, islocal, oncomplete, oncompletetarget, ...)
// filled as the inspector would (here by the host, like a dictionary: Values["time"] = 1f).
// Play() runs it through iTween; Stop() stops it. The values are kept in serialized fields, as
// the real component does, so Instantiate copies them and remaps object references to the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
    public enum TweenType
    {
        MoveTo,
    }

    public string tweenName = "";
    public TweenType type = TweenType.MoveTo;

    /// <summary>The tween's arguments, as iTween.MoveTo takes them.</summary>
    public iTweenEventValues Values = new iTweenEventValues();

    iTween running;

    /// <summary>The iTweenEvent named name on obj; throws when obj has none of that name.</summary>
    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
            if (e.tweenName == name)
                return e;
        throw new ArgumentException("No iTweenEvent named '" + name + "' on " + obj.name);
    }

    public void Play()
    {
        Hashtable args = new Hashtable();
        foreach (KeyValuePair<string, object> v in Values)
            args[v.Key] = v.Value;
        switch (type)
        {
            case TweenType.MoveTo:
                running = iTween.MoveTo(gameObject, args);
                break;
        }
    }

    /// <summary>Stops the tween this event started, if it is still waiting or moving.</summary>
    public void Stop()
    {
        if (running != null && !running.IsFinishedOrStopped)
            running.Stop();
        running = null;
    }
}

/// <summary>One value of an iTweenEvent, kept in a typed field.</summary>
[Serializable]
public class iTweenEventValue
{
    public string key;
    public int kind;              // 0 number, 1 vector, 2 text, 3 flag, 4 object
    public float number;
    public Vector3 vector;
    public string text;
    public bool flag;
    public UnityEngine.Object obj;

    public object Value
    {
        get
        {
            switch (kind)
            {
                case 0: return number;
                case 1: return vector;
                case 2: return text;
                case 3: return flag;
                default: return obj;
            }
        }
    }

    public static iTweenEventValue Of(string key, object value)
    {
        iTweenEventValue v = new iTweenEventValue { key = key };
        if (value is Vector3) { v.kind = 1; v.vector = (Vector3)value; }
        else if (value is string || value is Enum) { v.kind = 2; v.text = value.ToString(); }
        else if (value is bool) { v.kind = 3; v.flag = (bool)value; }
        else if (value is UnityEngine.Object || value == null) { v.kind = 4; v.obj = (UnityEngine.Object)value; }
        else if (value is IConvertible) { v.kind = 0; v.number = Convert.ToSingle(value); }
        else throw new ArgumentException("iTweenEvent cannot keep a " + value.GetType().Name + " value");
        return v;
    }
}

/// <summary>The values of an iTweenEvent, used like a dictionary from argument name to value.</summary>
[Serializable]
public class iTweenEventValues : IEnumerable<KeyValuePair<string, object>>
{
    public List<iTweenEventValue> entries = new List<iTweenEventValue>();

    public object this[string key]
    {
        get
        {
            iTweenEventValue v = entries.Find(e => e.key == key);
            if (v == null) throw new KeyNotFoundException(key);
            return v.Value;
        }
        set
        {
            Remove(key);
            entries.Add(iTweenEventValue.Of(key, value));
        }
    }

    public int Count { get { return entries.Count; } }

    public void Add(string key, object value) { this[key] = value; }

    public bool ContainsKey(string key) { return entries.Exists(e => e.key == key); }

    public bool Remove(string key) { return entries.RemoveAll(e => e.key == key) > 0; }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
        foreach (iTweenEventValue e in entries)
            yield return new KeyValuePair<string, object>(e.key, e.Value);
    }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
