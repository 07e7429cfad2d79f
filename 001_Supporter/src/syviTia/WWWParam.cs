/*
 * Pairs a parameter name with its value as two public strings.
 */
using UnityEngine;

namespace syviTia {
	public class WWWParam {
	
		public string _name;
		public string _value;

	}
}
