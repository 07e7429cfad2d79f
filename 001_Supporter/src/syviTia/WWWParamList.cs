/*
 * Collects name/value pairs in insertion order and joins them into a URL query string, escaping
 * values but not names: id=7 and q=a&b give id=7&q=a%26b.
 */
using UnityEngine;
using System.Collections;

namespace syviTia
{
	public class WWWParamList
	{	
		public void AddParam( string name, string value )
		{
			WWWParam param		= new WWWParam();
			param._name	= name;
			param._value	= value;
			
			_param_list.Add( param );
		}
		
		public string GetParams()
		{
			string param_string = "";
			
			for( int i = 0; i < _param_list.Count; ++i )
			{
				if( i != 0 )
				{
					param_string += "&";
				}
				
				WWWParam param = _param_list[i] as WWWParam;
				
				param_string += param._name;
				param_string += "=";
				param_string += WWW.EscapeURL( param._value );
			}
			
			return param_string;
		}
		
		ArrayList _param_list = new ArrayList( );
	}
}
