// Stand-in for the MiniJSON helper that ships with the Prime31 plug-ins (MiniJsonExtensions):
// parses JSON text into Unity-era collections - objects become Hashtable, arrays ArrayList,
// numbers double, and strings, true/false and null stay as they are. Text that is not a JSON
// object gives null, as MiniJSON does.
using System.Collections;
using System.Text.Json;

public static class MiniJsonExtensions
{
    public static Hashtable hashtableFromJson(this string json)
    {
        return Parse(json) as Hashtable;
    }

    /// <summary>Any JSON value, converted as above; null when the text is not valid JSON.</summary>
    public static object Parse(string json)
    {
        if (json == null) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
