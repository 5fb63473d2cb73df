// Stand-in for the SimpleJSON library (not served by any package registry), written from the
// game's calls only (GXMLParser, HeroModel, PopupPvpAutoMode, PopupBatQuaiScript, ItemShopSaoMG,
// EditorClanScene): its node types over Newtonsoft.Json's JToken, which parses and writes.
// A missing key or index reads as an empty node: Value "", AsInt/AsLong/AsFloat 0, AsArray an empty
// JSONArray, AsObject an empty JSONClass, ToString "".
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return JSONNode.Parse(text);
        }
    }

    public abstract class JSONNode
    {
        internal JToken token;

        public virtual JSONNode this[int index]
        {
            get { return Wrap(token is JArray a && index >= 0 && index < a.Count ? a[index] : null); }
        }

        public virtual JSONNode this[string key]
        {
            get { return Wrap(token is JObject o && key != null ? o[key] : null); }
        }

        /// <summary>The text of a string, number or bool; "" for anything else.</summary>
        public string Value { get { return token is JValue v && v.Value != null ? (string)v : ""; } }
        public int Count { get { return token is JContainer c ? c.Count : 0; } }

        public void Add(JSONNode item)
        {
            ((JArray)token).Add(item.token);
        }

        public void Add(string key, JSONNode item)
        {
            ((JObject)token)[key] = item.token;
        }

        public int AsInt { get { return (int)AsLong; } }

        public long AsLong
        {
            get
            {
                long l;
                return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)AsDouble();
            }
        }

        public float AsFloat { get { return (float)AsDouble(); } }

        double AsDouble()
        {
            double d;
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        public JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(); } }
        public JSONClass AsObject { get { return this as JSONClass ?? new JSONClass(); } }

        /// <summary>Compact JSON text; a string node keeps its quotes.</summary>
        public override string ToString()
        {
            return token == null ? "" : token.ToString(Formatting.None);
        }

        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return Wrap(null);
            JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
            return Wrap(JToken.ReadFrom(reader));
        }

        static JSONNode Wrap(JToken t)
        {
            if (t is JArray) return new JSONArray { token = t };
            if (t is JObject) return new JSONClass { token = t };
            return new JSONData { token = t };
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode node)
        {
            return ReferenceEquals(node, null) ? null : node.Value;
        }
    }

    public class JSONArray : JSONNode
    {
        public JSONArray() { token = new JArray(); }
    }

    public class JSONClass : JSONNode
    {
        public JSONClass() { token = new JObject(); }
    }

    /// <summary>A leaf: a string, number, true/false, null, or the empty node of a missing key.</summary>
    public class JSONData : JSONNode
    {
        internal JSONData() { }
        public JSONData(string value) { token = new JValue(value); }
        public JSONData(int value) { token = new JValue(value); }
    }
}
