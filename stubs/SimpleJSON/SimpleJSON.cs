// Stand-in for the SimpleJSON library (not served by any package registry), written from the
// game's calls only (GXMLParser, PopupPvpAutoMode, PopupBatQuaiScript, ItemShopSaoMG,
// EditorClanScene): a small working JSON tree, parser and compact writer.
// A missing key or index reads as an empty node: Value "", AsInt/AsFloat/AsLong 0,
// AsArray an empty JSONArray, AsObject an empty JSONClass.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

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
        public virtual JSONNode this[int index] { get { return JSONData.Missing(); } }
        public virtual JSONNode this[string key] { get { return JSONData.Missing(); } }

        /// <summary>The text of a string, number or bool; "" for anything else.</summary>
        public virtual string Value { get { return ""; } }
        public virtual int Count { get { return 0; } }

        public virtual void Add(JSONNode item) { }
        public virtual void Add(string key, JSONNode item) { }

        public int AsInt
        {
            get
            {
                int i;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                double d;
                return TryDouble(out d) ? (int)d : 0;
            }
        }

        public long AsLong
        {
            get
            {
                long l;
                if (long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                double d;
                return TryDouble(out d) ? (long)d : 0L;
            }
        }

        public float AsFloat
        {
            get
            {
                double d;
                return TryDouble(out d) ? (float)d : 0f;
            }
        }

        public JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(); } }
        public JSONClass AsObject { get { return this as JSONClass ?? new JSONClass(); } }

        bool TryDouble(out double d)
        {
            return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>Compact JSON text; a string node keeps its quotes.</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            WriteTo(sb);
            return sb.ToString();
        }

        internal abstract void WriteTo(StringBuilder sb);

        public static JSONNode Parse(string text)
        {
            return JSONReader.Read(text);
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode node)
        {
            return ReferenceEquals(node, null) ? null : node.Value;
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : JSONData.Missing(); }
        }

        public override int Count { get { return items.Count; } }

        public override void Add(JSONNode item)
        {
            items.Add(item ?? JSONData.Null());
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                items[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONClass : JSONNode
    {
        // Keys keep the order they were first added in; adding a key again replaces its value.
        readonly List<string> keys = new List<string>();
        readonly Dictionary<string, JSONNode> values = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                return key != null && values.TryGetValue(key, out node) ? node : JSONData.Missing();
            }
        }

        public override int Count { get { return keys.Count; } }

        public override void Add(string key, JSONNode item)
        {
            if (key == null) key = "";
            if (!values.ContainsKey(key)) keys.Add(key);
            values[key] = item ?? JSONData.Null();
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, keys[i]);
                sb.Append(':');
                values[keys[i]].WriteTo(sb);
            }
            sb.Append('}');
        }
    }

    /// <summary>A leaf: a string, number, true/false, null, or the empty node of a missing key.</summary>
    public class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool, Null, Missing }

        readonly string text;
        readonly Kind kind;

        public JSONData(string value)
        {
            text = value ?? "";
            kind = value == null ? Kind.Null : Kind.String;
        }

        public JSONData(int value)
        {
            text = value.ToString(CultureInfo.InvariantCulture);
            kind = Kind.Number;
        }

        internal JSONData(string text, Kind kind)
        {
            this.text = text;
            this.kind = kind;
        }

        internal static JSONData Missing() { return new JSONData("", Kind.Missing); }
        internal static JSONData Null() { return new JSONData("", Kind.Null); }

        public override string Value { get { return text; } }

        public override string ToString()
        {
            return kind == Kind.Missing ? "" : base.ToString();
        }

        internal override void WriteTo(StringBuilder sb)
        {
            switch (kind)
            {
                case Kind.String: WriteString(sb, text); break;
                case Kind.Number:
                case Kind.Bool: sb.Append(text); break;
                default: sb.Append("null"); break;
            }
        }
    }
}
