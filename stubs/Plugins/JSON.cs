// Stand-ins for three JSON plug-ins (outside code, no registry serves them): JSONObject, SimpleJSON and
// JsonFx's JsonReader/JsonWriter. Each hands the parsing and printing on to Newtonsoft.Json.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>A JSON value; a missing key reads as a null value whose GetInt is 0 and GetStr null.</summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    JToken token;

    public JSONObject(Type type)
    {
        token = type == Type.OBJECT ? new JObject() : type == Type.ARRAY ? (JToken)new JArray() : JValue.CreateNull();
    }

    /// <summary>Parses JSON text; text that is not JSON gives a null value.</summary>
    public JSONObject(string text)
    {
        try { token = JToken.Parse(text); }
        catch (JsonException) { token = JValue.CreateNull(); }
    }

    JSONObject(JToken token)
    {
        this.token = token ?? JValue.CreateNull();
    }

    JObject Fields()
    {
        if (!(token is JObject)) token = new JObject();
        return (JObject)token;
    }

    public void AddField(string name, string value) { Fields()[name] = value; }
    public void AddField(string name, long value) { Fields()[name] = value; }
    public void AddField(string name, double value) { Fields()[name] = value; }
    public void AddField(string name, JSONObject value) { Fields()[name] = value.token; }

    public void Add(JSONObject value)
    {
        if (!(token is JArray)) token = new JArray();
        ((JArray)token).Add(value.token);
    }

    /// <summary>Adds the value that the JSON text stands for.</summary>
    public void Add(string json)
    {
        Add(new JSONObject(json));
    }

    public JSONObject this[string key]
    {
        get { return new JSONObject(token is JObject o ? o[key] : null); }
    }

    public bool HasField(string name)
    {
        return token is JObject o && o.ContainsKey(name);
    }

    public int GetInt()
    {
        return token.Type == JTokenType.Integer || token.Type == JTokenType.Float ? (int)token : 0;
    }

    public string GetStr()
    {
        return token.Type == JTokenType.String ? (string)token : null;
    }

    public override string ToString()
    {
        return token.ToString(Formatting.None);
    }
}

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken token;

        JSONNode(JToken token)
        {
            this.token = token;
        }

        /// <summary>Bare words such as True and False read as text, as SimpleJSON reads them.</summary>
        public static JSONNode Parse(string json)
        {
            return new JSONNode(JToken.Parse(Regex.Replace(json, @"(?<=[:\[,]\s*)([A-Za-z]\w*)(?=\s*[,}\]])", "\"$1\"")));
        }

        public JSONNode this[string key]
        {
            get { return new JSONNode(token is JObject o ? o[key] : null); }
        }

        public static implicit operator string(JSONNode node)
        {
            if (node == null || node.token == null || node.token.Type == JTokenType.Null) return null;
            return node.token is JValue v ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : node.token.ToString(Formatting.None);
        }
    }
}

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static object Deserialize(string value, System.Type type)
        {
            return type == null ? JToken.Parse(value) : JsonConvert.DeserializeObject(value, type);
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
