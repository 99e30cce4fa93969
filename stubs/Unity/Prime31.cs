// Stand-ins for Prime31's plug-ins. FacebookAndroid (a sign-in service's plug-in): showDialog
// only records the dialog and its parameters. MiniJSON: Prime31's JSON helper, handing on to
// System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

public static class FacebookAndroid
{
    public static string lastDialog;
    public static Dictionary<string, string> lastParameters;

    /// <summary>
    /// Only stores the dialog type and parameters in lastDialog and lastParameters; no dialog is
    /// shown, unlike the plug-in, which opens one on the device.
    /// </summary>
    public static void showDialog(string dialogType, Dictionary<string, string> parameters)
    {
        lastDialog = dialogType;
        lastParameters = parameters;
    }
}

/// <summary>Decodes to Hashtable, ArrayList, double, string, bool or null.</summary>
public static class MiniJSON
{
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Decode(doc.RootElement);
        }
        catch (JsonException) { return null; }
    }

    static object Decode(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
                return table;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Decode(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    public static string jsonEncode(object value)
    {
        var stream = new System.IO.MemoryStream();
        using (var writer = new Utf8JsonWriter(stream)) Encode(writer, value);
        return System.Text.Encoding.UTF8.GetString(stream.ToArray());
    }

    static void Encode(Utf8JsonWriter w, object value)
    {
        if (value == null) w.WriteNullValue();
        else if (value is string s) w.WriteStringValue(s);
        else if (value is bool b) w.WriteBooleanValue(b);
        else if (value is IDictionary d)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry kv in d) { w.WritePropertyName(kv.Key.ToString()); Encode(w, kv.Value); }
            w.WriteEndObject();
        }
        else if (value is IEnumerable list)
        {
            w.WriteStartArray();
            foreach (object item in list) Encode(w, item);
            w.WriteEndArray();
        }
        else w.WriteNumberValue(System.Convert.ToDouble(value));
    }
}

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj) { return MiniJSON.jsonEncode(obj); }
    public static string toJson(this ArrayList obj) { return MiniJSON.jsonEncode(obj); }
}
