// Stand-in for the SimpleJSON library (not served by any package registry), written from the
// game's calls only: the parser behind JSON.Parse / JSONNode.Parse. It reads standard JSON text
// into JSONArray / JSONClass / JSONData nodes; numbers keep their text as written. Empty or
// blank text gives the empty node; malformed text throws FormatException.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    internal sealed class JSONReader
    {
        readonly string s;
        int pos;

        JSONReader(string text) { s = text; }

        internal static JSONNode Read(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return JSONData.Missing();
            JSONReader r = new JSONReader(text);
            JSONNode node = r.ReadValue();
            r.SkipSpace();
            if (r.pos < r.s.Length) throw r.Error("unexpected text after the value");
            return node;
        }

        JSONNode ReadValue()
        {
            SkipSpace();
            if (pos >= s.Length) throw Error("unexpected end of text");
            char c = s[pos];
            switch (c)
            {
                case '{': return ReadObject();
                case '[': return ReadArray();
                case '"': return new JSONData(ReadString());
                case 't': Expect("true"); return new JSONData("true", JSONData.Kind.Bool);
                case 'f': Expect("false"); return new JSONData("false", JSONData.Kind.Bool);
                case 'n': Expect("null"); return JSONData.Null();
                default:
                    if (c == '-' || (c >= '0' && c <= '9')) return ReadNumber();
                    throw Error("unexpected character '" + c + "'");
            }
        }

        JSONClass ReadObject()
        {
            JSONClass obj = new JSONClass();
            pos++; // {
            SkipSpace();
            if (Peek() == '}') { pos++; return obj; }
            while (true)
            {
                SkipSpace();
                if (Peek() != '"') throw Error("expected a key string");
                string key = ReadString();
                SkipSpace();
                if (Peek() != ':') throw Error("expected ':'");
                pos++;
                obj.Add(key, ReadValue());
                SkipSpace();
                char c = Peek();
                pos++;
                if (c == '}') return obj;
                if (c != ',') throw Error("expected ',' or '}'");
            }
        }

        JSONArray ReadArray()
        {
            JSONArray arr = new JSONArray();
            pos++; // [
            SkipSpace();
            if (Peek() == ']') { pos++; return arr; }
            while (true)
            {
                arr.Add(ReadValue());
                SkipSpace();
                char c = Peek();
                pos++;
                if (c == ']') return arr;
                if (c != ',') throw Error("expected ',' or ']'");
            }
        }

        string ReadString()
        {
            pos++; // opening quote
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (pos >= s.Length) throw Error("unterminated string");
                char c = s[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (pos >= s.Length) throw Error("unterminated string");
                char e = s[pos++];
                switch (e)
                {
                    case '"': sb.Append('"'); break;
                    case '\\': sb.Append('\\'); break;
                    case '/': sb.Append('/'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier,
                                CultureInfo.InvariantCulture, out code))
                            throw Error("bad \\u escape");
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default: throw Error("bad escape '\\" + e + "'");
                }
            }
        }

        JSONData ReadNumber()
        {
            int start = pos;
            if (Peek() == '-') pos++;
            if (!Digits()) throw Error("bad number");
            if (Peek() == '.') { pos++; if (!Digits()) throw Error("bad number"); }
            if (Peek() == 'e' || Peek() == 'E')
            {
                pos++;
                if (Peek() == '+' || Peek() == '-') pos++;
                if (!Digits()) throw Error("bad number");
            }
            return new JSONData(s.Substring(start, pos - start), JSONData.Kind.Number);
        }

        bool Digits()
        {
            int start = pos;
            while (pos < s.Length && s[pos] >= '0' && s[pos] <= '9') pos++;
            return pos > start;
        }

        void Expect(string word)
        {
            if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0) throw Error("expected " + word);
            pos += word.Length;
        }

        char Peek() { return pos < s.Length ? s[pos] : '\0'; }

        void SkipSpace()
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        FormatException Error(string what)
        {
            return new FormatException("JSON: " + what + " at position " + pos);
        }
    }
}
