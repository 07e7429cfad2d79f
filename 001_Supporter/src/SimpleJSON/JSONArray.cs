/*
 * Stores a JSON array's children in m_List. The int indexer, Add and the Remove overloads edit
 * that list, and Childs and GetEnumerator walk it in order. ToString and Serialize turn it into
 * compact text, indented text or a tagged binary stream.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

namespace SimpleJSON
{
	/// <summary>
	/// JSON Array
	/// </summary>
	public class JSONArray : JSONNode, IEnumerable
	{
		public override JSONNode this[int aIndex]
		{
			get
			{ 
				// A read outside the list returns a new JSONLazyCreator bound to this array
				// instead of throwing.
				if( aIndex < 0 || aIndex >= m_List.Count )
					return new JSONLazyCreator( this );
				return m_List[aIndex];
			}
			set
			{
				// Any index outside 0..Count-1, negative included, appends. With Count 2, setting
				// [5] stores the value at index 2.
				if( aIndex < 0 || aIndex >= m_List.Count )
					m_List.Add( value);
				else
					m_List[aIndex] = value;
			}
		}
		
		/// <summary>
		/// The key is ignored. Reads always give a new JSONLazyCreator, and writes append, as
		/// Add(string, JSONNode) does.
		/// </summary>
		public override JSONNode this[string aKey]
		{
			get{ return new JSONLazyCreator(this); }
			set{ m_List.Add(value); }
		}
		
		public override int Count
		{
			get{ return m_List.Count; }
		}
		
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add( aItem );
		}
		
		public override JSONNode Remove(int aIndex)
		{
			if( aIndex < 0 || aIndex >= m_List.Count )
				return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		
		public override JSONNode Remove (JSONNode aNode)
		{
			m_List.Remove( aNode );
			return aNode;
		}

		private List<JSONNode> m_List = new List<JSONNode>();
		
		/// <summary>
		/// Childs
		/// </summary>
		/// <value>
		/// The childs.
		/// </value>
		public override IEnumerable<JSONNode> Childs
		{
			get 
			{
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		
		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>
		/// The enumerator.
		/// </returns>
		public IEnumerator GetEnumerator() 
		{ 
			foreach( JSONNode N in m_List)
				yield return N;
		}

		/// <summary>
		/// To the string.
		/// </summary>
		/// <returns>
		/// The string.
		/// </returns>
		public override string ToString()
		{
			string result = "[ ";
			foreach (JSONNode N in m_List)
			{
				// Before the first element result is still the two-character opener, so only later
				// elements get a separator: elements a and b give "[ a, b ]".
				if( result.Length > 2)
					result += ", ";
				result += N.ToString();
			}
			result += " ]";
			return result;
		}
		
		/// <summary>
		/// To the string.
		/// </summary>
		/// <returns>
		/// The string.
		/// </returns>
		/// <param name='aPrefix'>
		/// A prefix.
		/// </param>
		public override string ToString (string aPrefix)
		{
			string s = "[ ";
			foreach (JSONNode N in m_List)
			{
				// The first element sees only the two-character opener, so it gets no comma. Each
				// element then starts its own line, three spaces deeper than aPrefix, and the
				// closing bracket returns to aPrefix.
				if( s.Length > 3)
					s += ", ";
				s += "\n" + aPrefix + "   ";
				s += N.ToString(aPrefix+"   ");
			}
			s += "\n" + aPrefix + "]";
			return s;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			// The layout is one tag byte, the child count as a 4-byte Int32, then each child
			// serialized in list order.
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
}
