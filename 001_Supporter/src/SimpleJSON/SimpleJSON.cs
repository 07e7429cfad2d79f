/*
 * Represents a JSON object node as a dictionary of named child nodes, with key and positional
 * access, removal, compact and indented text output, and binary output through the JSONNode
 * overrides. The static JSON class only hands text on to JSONNode.Parse. The int indexer, Childs,
 * enumeration, ToString and Serialize all walk the dictionary in its enumeration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
    public class JSONClass : JSONNode, IEnumerable
    {
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        /// <summary>
        /// Reading a missing key returns a JSONLazyCreator built from this node and the key, not
        /// null, and does not add an entry. Writing either replaces or adds the entry.
        /// </summary>
        public override JSONNode this[string aKey] {
            get {
                if (m_Dict.ContainsKey(aKey))
                    return m_Dict[aKey];
                else
                    return new JSONLazyCreator(this, aKey);
            }
            set {
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = value;
                else
                    m_Dict.Add(aKey, value);
            }
        }

        /// <summary>
        /// Positions come from ElementAt, which walks the dictionary on each call. An out-of-range
        /// index reads as null, and a write to it is ignored, so this setter never adds entries.
        /// </summary>
        public override JSONNode this[int aIndex] {
            get {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return null;
                return m_Dict.ElementAt(aIndex).Value;
            }
            set {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return;
                string key = m_Dict.ElementAt(aIndex).Key;
                m_Dict[key] = value;
            }
        }
        
        public override int Count {
            get { return m_Dict.Count; }
        }
        
        /// <summary>
        /// A null or empty key is replaced by a fresh GUID string, so keyless items are appended
        /// instead of overwriting each other. A repeated real key overwrites its value.
        /// </summary>
        public override void Add(string aKey, JSONNode aItem) {
            if (!string.IsNullOrEmpty(aKey))
            {
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = aItem;
                else
                    m_Dict.Add(aKey, aItem);
            }
            else
                m_Dict.Add(Guid.NewGuid().ToString(), aItem);
        }
        
        public override JSONNode Remove(string aKey) {
            if (!m_Dict.ContainsKey(aKey))
                return null;
            JSONNode tmp = m_Dict[aKey];
            m_Dict.Remove(aKey);
            return tmp;
        }
        
        public override JSONNode Remove(int aIndex) {
            if (aIndex < 0 || aIndex >= m_Dict.Count)
                return null;
            var item = m_Dict.ElementAt(aIndex);
            m_Dict.Remove(item.Key);
            return item.Value;
        }
        
        /// <summary>
        /// Removes the first entry whose value compares equal to aNode with ==. When none matches,
        /// First throws and the catch turns that into a null return.
        /// </summary>
        public override JSONNode Remove(JSONNode aNode) {
            try
            {
                var item = m_Dict.Where(k => k.Value == aNode).First();
                m_Dict.Remove(item.Key);
                return aNode;
            }
            catch
            {
                return null;
            }
        }

        public override IEnumerable<JSONNode> Childs {   
            get { 
                foreach(KeyValuePair<string, JSONNode> N in m_Dict)
                    yield return N.Value;
            }
        }

        public IEnumerator GetEnumerator() {   
            foreach(KeyValuePair<string, JSONNode> N in m_Dict)
                yield return N;
        }

        public override string ToString() {
            string tmp = "{";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                // The length test is true once the first pair has been appended to "{", so ", "
                // goes before every later pair; two children give {"a":X, "b":Y}.
                if (tmp.Length > 2)
                    tmp += ", ";
                tmp += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();
            }
            tmp += "}";
            return tmp;
        }

        public override string ToString(string aPrefix) {
            string tmp = "{ ";
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
            {
                if (tmp.Length > 3)
                    tmp += ", ";
                // Each pair starts on a new line indented by the prefix plus three spaces, and
                // that deeper prefix is passed to the child so nested objects indent one more
                // step.
                tmp += "\n" + aPrefix + "   ";
                tmp += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
            }
            tmp += "\n" + aPrefix + "}";
            return tmp;
        }

        public override void Serialize (System.IO.BinaryWriter aWriter) {
            // Layout is a tag byte, then the entry count as a 32-bit int, then for each entry the
            // key as a length-prefixed BinaryWriter string followed by the child's own serialized
            // form.
            aWriter.Write((byte)JSONBinaryTag.Class);
            aWriter.Write(m_Dict.Count);
            foreach (string K in m_Dict.Keys)
            {
                aWriter.Write(K);
                m_Dict[K].Serialize(aWriter);
            }
        }
    }

    // End of JSONClass

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
