/*
 * Holds one packet's bytes, either as a received copy made by SetBytes or as an ArrayList write
 * buffer that GetWriteBuffer creates on first use and then returns each time.
 */
using UnityEngine;
using System.Collections;

namespace syviTia {
    public class PacketObject
    {
        protected byte[] _data = null;
		protected ArrayList _write_buffer = null;

		#region Acess
		public byte[] GetBytes() { return _data; }
		/// <summary>
		/// Copies only the first len bytes into a new array, so the caller can reuse its source
		/// buffer.
		/// </summary>
		public void SetBytes( byte[] data, int len ) {
			_data = new byte[ len ];
			System.Buffer.BlockCopy(data, 0, _data, 0, len );
		}
		public ArrayList GetWriteBuffer() {
			if (_write_buffer == null)
				_write_buffer = new ArrayList ();
			return _write_buffer;
		}
		#endregion

		
	} 
}
