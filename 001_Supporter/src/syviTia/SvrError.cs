/*
 * Carries a server error message in one public string field.
 */
using UnityEngine;

namespace syviTia {
	public class SvrError {

		public string err_msg;
	
	}

}
