/*
 * Reads and builds a tree of JSON nodes. Parse walks the text character by character, keeps open
 * objects and arrays on a stack and adds every finished value as text; the As* properties convert
 * that text only when read, in invariant culture. JSONLazyCreator puts off creating an entry until
 * something is assigned through it, and ToString and Serialize write nodes back out as JSON text
 * or tagged bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// Tag byte that starts each node in the binary form (Serialize).
    /// </summary>
    public enum JSONBinaryTag
    {
        /// <summary>
        /// Serialize writes the tag as one byte before each node's data, e.g. 3 before a value's
        /// string.
        /// </summary>
        Array = 1,
        Class = 2,
        Value = 3,
    }

    /// <summary>
    /// Base of every node: JSONClass (object), JSONArray (array) and JSONData (a value, kept as text).
    /// </summary>
    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }

        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        /// <summary>
        /// The base Value is "", so every As* getter on a bare node gives 0, 0.0 or false.
        /// </summary>
        public virtual string Value { get { return ""; } set { } }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem) { }

        public virtual void Add(JSONNode aItem)
        {
            // The keyless form passes key "", so a subclass that overrides only Add(string,
            // JSONNode) handles both forms.
            Add("", aItem);
        }

        public virtual JSONNode Remove(string aKey) { return null; }

        public virtual JSONNode Remove(int aIndex) { return null; }

        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        public override string ToString() { return "JSONNode"; }

        public virtual string ToString(string aPrefix) { return "JSONNode"; }

        public virtual void Serialize(System.IO.BinaryWriter aWriter) { }

        public virtual int AsInt
        {
            get
            {
                int v = 0;
                if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    return v;
                // Text that is not a plain integer goes through AsDouble and is truncated toward
                // zero: "3.7" gives 3, "1e3" gives 1000, "abc" gives 0.
                return (int)AsDouble;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get { return (float)AsDouble; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual double AsDouble
        {
            get
            {
                double v = 0.0;
                // The Float style takes a sign, decimal point and exponent but no thousands
                // separator, so "1,000" reads as 0.
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    return v;
                return 0.0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v = false;
                // bool.TryParse accepts true and false in any letter case.
                if (bool.TryParse(Value, out v))
                    return v;
                // Other text counts as true unless it is empty or exactly "0": "1" and "yes" are
                // true, and so is "0.0".
                return !string.IsNullOrEmpty(Value) && Value != "0";
            }
            set { Value = value ? "true" : "false"; }
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            // A null node gives a null string; a JSONLazyCreator gives "" from the base Value.
            return (d == null) ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            // A lazy creator stands for a missing entry, so it equals null.
            if (b == null && a is JSONLazyCreator)
                return true;
            // Otherwise identity only: two JSONData holding the same text are not equal.
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Identity only, with no lazy-creator rule: creator.Equals(null) is false although
            // creator == null is true.
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Escapes backslash, quote and five control characters; other control characters, the
        /// slash and non-ASCII text are copied unchanged.
        /// </summary>
        internal static string Escape(string aText)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\': result.Append("\\\\"); break;
                    case '\"': result.Append("\\\""); break;
                    case '\n': result.Append("\\n"); break;
                    case '\r': result.Append("\\r"); break;
                    case '\t': result.Append("\\t"); break;
                    case '\b': result.Append("\\b"); break;
                    case '\f': result.Append("\\f"); break;
                    default: result.Append(c); break;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Parses JSON text. Every value (string, number, true, false, null) becomes a JSONData
        /// holding its text; the As* properties convert it.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            // Open objects and arrays, innermost on top; ctx is that top node and receives each
            // finished value.
            Stack<JSONNode> stack = new Stack<JSONNode>();
            JSONNode ctx = null;
            int i = 0;
            StringBuilder token = new StringBuilder();
            string tokenName = "";
            bool quoteMode = false;
            // Records that quotes appeared, so an empty quoted string is still added while nothing
            // between two commas is not.
            bool tokenQuoted = false;
            while (i < aJSON.Length)
            {
                char c = aJSON[i];
                // Inside quotes everything but quote and backslash is literal, so braces, commas,
                // colons and spaces are kept.
                if (quoteMode && c != '"' && c != '\\')
                {
                    token.Append(c);
                    i++;
                    continue;
                }
                switch (c)
                {
                    case '{':
                    case '[':
                        JSONNode node = (c == '{') ? (JSONNode)new JSONClass() : new JSONArray();
                        // A nested container joins its parent under the pending key; only the
                        // first container has no parent, and it becomes the result.
                        if (ctx != null)
                            ctx.Add(tokenName.Trim(), node);
                        stack.Push(node);
                        ctx = node;
                        tokenName = "";
                        token.Length = 0;
                        tokenQuoted = false;
                        break;

                    case '}':
                    case ']':
                        if (stack.Count == 0)
                            throw new Exception("JSON Parse: Too many closing brackets");
                        AddToken(ctx, tokenName, token, tokenQuoted);
                        tokenName = "";
                        token.Length = 0;
                        tokenQuoted = false;
                        stack.Pop();
                        // When the outermost bracket closes the stack is empty and ctx stays on
                        // the root, which Parse returns.
                        if (stack.Count > 0)
                            ctx = stack.Peek();
                        break;

                    case ':':
                        tokenName = token.ToString();
                        token.Length = 0;
                        tokenQuoted = false;
                        break;

                    case '"':
                        // Quote marks are not stored, and text on either side joins one token, so
                        // "a"b reads as ab.
                        quoteMode = !quoteMode;
                        tokenQuoted = true;
                        break;

                    case ',':
                        AddToken(ctx, tokenName, token, tokenQuoted);
                        tokenName = "";
                        token.Length = 0;
                        tokenQuoted = false;
                        break;

                    case '\r':
                    case '\n':
                    case ' ':
                    case '\t':
                        // Whitespace outside quotes is dropped, so an unquoted 1 2 reads as 12.
                        break;

                    case '\\':
                        // Escapes are decoded both inside and outside quotes; a lone backslash at
                        // the very end of the text is dropped.
                        i++;
                        if (i >= aJSON.Length)
                            break;
                        char e = aJSON[i];
                        switch (e)
                        {
                            case 't': token.Append('\t'); break;
                            case 'r': token.Append('\r'); break;
                            case 'n': token.Append('\n'); break;
                            case 'b': token.Append('\b'); break;
                            case 'f': token.Append('\f'); break;
                            case 'u':
                                token.Append((char)int.Parse(aJSON.Substring(i + 1, 4), NumberStyles.AllowHexSpecifier));
                                i += 4;
                                break;
                            default: token.Append(e); break;
                        }
                        break;

                    default:
                        // Unquoted words are kept as text, so a JSON null is stored as the text
                        // null: AsInt gives 0 but AsBool gives true.
                        token.Append(c);
                        break;
                }
                i++;
            }
            if (quoteMode)
                throw new Exception("JSON Parse: Quotation marks seems to be messed up.");
            // Empty text, or text with no bracket, gives null, since only an opening bracket sets
            // ctx.
            return ctx;
        }

        private static void AddToken(JSONNode ctx, string tokenName, StringBuilder token, bool tokenQuoted)
        {
            // An unquoted empty token is skipped, so trailing commas and empty brackets add
            // nothing; a value outside any container is dropped.
            if (ctx == null || (token.Length == 0 && !tokenQuoted))
                return;
            ctx.Add(tokenName.Trim(), new JSONData(token.ToString()));
        }
    }

    /// <summary>
    /// A value node. Its text is printed quoted, so a tree prints back to JSON that parses to the
    /// same tree.
    /// </summary>
    public class JSONData : JSONNode
    {
        private string m_Data;

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public override string ToString()
        {
            // Always quoted: a value parsed from 5 prints as "5".
            return "\"" + Escape(m_Data) + "\"";
        }

        public override string ToString(string aPrefix)
        {
            return "\"" + Escape(m_Data) + "\"";
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(m_Data);
        }
    }

    /// <summary>
    /// Stands for a missing entry: reads give empty values and it equals null; assigning through it
    /// creates the entry in the node that handed it out.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// Parent to write into; set to null after the first write, so one creator adds to its
        /// parent once.
        /// </summary>
        private JSONNode m_Node = null;
        private string m_Key = null;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
            m_Key = null;
        }

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        private void Set(JSONNode aVal)
        {
            if (m_Key == null)
                m_Node.Add(aVal);
            else
                m_Node.Add(m_Key, aVal);
            m_Node = null;
        }

        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            set
            {
                // The index is not used: the value becomes the only item of a new array, so c[5] =
                // v adds [v].
                JSONArray tmp = new JSONArray();
                tmp.Add(value);
                Set(tmp);
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set
            {
                JSONClass tmp = new JSONClass();
                tmp.Add(aKey, value);
                Set(tmp);
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            // Adding to a creator turns the missing entry into an object. Example: with creator c
            // for key x, c["y"]["z"] = v gets a creator for y whose setter builds {z: v} and calls
            // c.Add("y", ...), which wraps it as {y: {z: v}} and adds that to c's parent under x.
            JSONClass tmp = new JSONClass();
            tmp.Add(aKey, aItem);
            Set(tmp);
        }

        public override string ToString()
        {
            return "";
        }

        public override string ToString(string aPrefix)
        {
            return "";
        }
    }
}
