// Stand-in for SimpleJSON's JSONNode (not the library itself), with the members the scripts
// call: Parse, the string and int indexers, Count, AsInt, Value, the string conversion, ToString
// and comparison with null. A string value's ToString() keeps its JSON quotes; the string
// conversion gives the raw value; a missing key gives a node equal to null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        enum Kind { Missing, Null, String, Number, Bool, Array, Object }

        readonly Kind kind;
        readonly string value;
        readonly List<JSONNode> items;
        readonly List<KeyValuePair<string, JSONNode>> members;

        JSONNode(Kind kind, string value = null)
        {
            this.kind = kind;
            this.value = value;
            if (kind == Kind.Array) items = new List<JSONNode>();
            if (kind == Kind.Object) members = new List<KeyValuePair<string, JSONNode>>();
        }

        static readonly JSONNode missing = new JSONNode(Kind.Missing);

        /// <summary>
        /// There is only a getter here, unlike SimpleJSON, whose string indexer also has a setter
        /// that adds or replaces a member, so nodes of this stub cannot be built or changed after
        /// parsing.
        /// </summary>
        public JSONNode this[string key]
        {
            get
            {
                if (members != null)
                    foreach (var m in members)
                        if (m.Key == key) return m.Value;
                return missing;
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (items != null && index >= 0 && index < items.Count) return items[index];
                if (members != null && index >= 0 && index < members.Count) return members[index].Value;
                return missing;
            }
        }

        public int Count { get { return items != null ? items.Count : members != null ? members.Count : 0; } }

        public int AsInt
        {
            get
            {
                if (value == null) return 0;
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
                return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;
            }
        }

        public string Value { get { return (string)this ?? ""; } }

        public static implicit operator string(JSONNode node)
        {
            if (ReferenceEquals(node, null) || node.kind == Kind.Missing || node.kind == Kind.Null) return null;
            return node.value ?? node.ToString();
        }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.kind == Kind.Missing || a.kind == Kind.Null;
            if (b == null) return aNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        void Write(StringBuilder sb)
        {
            switch (kind)
            {
                case Kind.Missing: case Kind.Null: sb.Append("null"); break;
                case Kind.String: Quote(value, sb); break;
                case Kind.Number: case Kind.Bool: sb.Append(value); break;
                case Kind.Array:
                    sb.Append('[');
                    for (int i = 0; i < items.Count; i++) { if (i > 0) sb.Append(','); items[i].Write(sb); }
                    sb.Append(']');
                    break;
                case Kind.Object:
                    sb.Append('{');
                    for (int i = 0; i < members.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        Quote(members[i].Key, sb);
                        sb.Append(':');
                        members[i].Value.Write(sb);
                    }
                    sb.Append('}');
                    break;
            }
        }

        static void Quote(string s, StringBuilder sb)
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
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        /// <summary>Reads JSON text; null for empty text.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            int pos = 0;
            JSONNode node = Read(aJSON, ref pos);
            Skip(aJSON, ref pos);
            if (pos != aJSON.Length) throw new FormatException("JSON: unexpected text at " + pos);
            return node;
        }

        static void Skip(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        static JSONNode Read(string s, ref int pos)
        {
            Skip(s, ref pos);
            if (pos >= s.Length) throw new FormatException("JSON: unexpected end");
            char c = s[pos];
            if (c == '{')
            {
                var node = new JSONNode(Kind.Object);
                pos++;
                Skip(s, ref pos);
                if (pos < s.Length && s[pos] == '}') { pos++; return node; }
                while (true)
                {
                    Skip(s, ref pos);
                    string key = ReadString(s, ref pos);
                    Skip(s, ref pos);
                    Expect(s, ref pos, ':');
                    node.members.Add(new KeyValuePair<string, JSONNode>(key, Read(s, ref pos)));
                    Skip(s, ref pos);
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    Expect(s, ref pos, '}');
                    return node;
                }
            }
            if (c == '[')
            {
                var node = new JSONNode(Kind.Array);
                pos++;
                Skip(s, ref pos);
                if (pos < s.Length && s[pos] == ']') { pos++; return node; }
                while (true)
                {
                    node.items.Add(Read(s, ref pos));
                    Skip(s, ref pos);
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    Expect(s, ref pos, ']');
                    return node;
                }
            }
            if (c == '"') return new JSONNode(Kind.String, ReadString(s, ref pos));
            int start = pos;
            while (pos < s.Length && ",}] \t\r\n".IndexOf(s[pos]) < 0) pos++;
            string word = s.Substring(start, pos - start);
            if (word == "null") return new JSONNode(Kind.Null);
            if (word == "true" || word == "false") return new JSONNode(Kind.Bool, word);
            if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) return new JSONNode(Kind.Number, word);
            throw new FormatException("JSON: unexpected '" + word + "' at " + start);
        }

        static void Expect(string s, ref int pos, char c)
        {
            if (pos >= s.Length || s[pos] != c) throw new FormatException("JSON: expected '" + c + "' at " + pos);
            pos++;
        }

        static string ReadString(string s, ref int pos)
        {
            Expect(s, ref pos, '"');
            var sb = new StringBuilder();
            while (pos < s.Length && s[pos] != '"')
            {
                char c = s[pos++];
                if (c != '\\') { sb.Append(c); continue; }
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u': sb.Append((char)Convert.ToInt32(s.Substring(pos, 4), 16)); pos += 4; break;
                    default: sb.Append(e); break;
                }
            }
            Expect(s, ref pos, '"');
            return sb.ToString();
        }
    }
}
