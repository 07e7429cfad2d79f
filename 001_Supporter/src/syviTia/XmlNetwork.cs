using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace syviTia
{
	public class XmlNetwork : Singleton<XmlNetwork>
	{
		public string prefix
		{
			get { return _prefix; }
			set { _prefix = value; }
		}

		protected void Receive( WWW www, WWWReceiver receiver, System.Type t )
		{	
			// With no receiver the response is dropped. A transport error goes straight to
			// NetError.
			if( receiver != null )
			{
				if( www.error != null )
				{
					receiver.NetError( www.error );

				}
				else
				{
					object result = null;
					// ReceiveXml is inside the try, so an InvalidOperationException it throws is
					// also reported through NetError.
					try
					{
						result = XmlHelper.Deserialize( www.text, t );
						receiver.ReceiveXml(result);
					}
					catch( System.InvalidOperationException e )
					{
						SvrError svr_error	= null;
						try
						{
							// A reply that does not fit t is parsed again as SvrError so the
							// server's err_msg can be passed on. If that also fails, the first
							// exception's message is used.
							svr_error	= XmlHelper.Deserialize( www.text, typeof( SvrError ) ) as SvrError;
						}
						catch( System.InvalidOperationException )
						{
						}
						receiver.NetError( svr_error != null ? svr_error.err_msg : e.Message );
					}
				}
			}
		}

		public IEnumerator OpenSync( string url, WWWReceiver receiver, System.Type t, WWWForm form )
		{
            string strurl = _prefix + url;
			using( WWW www = new WWW( strurl, form) )
			{
				yield return www;
				
				Receive( www, receiver, t );
			}
		}

		public IEnumerator OpenSync( string url, WWWReceiver receiver, System.Type t )
		{
            string strurl = _prefix + url;
            using ( WWW www = new WWW(strurl) )
			{
				yield return www;
				
				Receive( www, receiver, t );
			}
		}

		public IEnumerator OpenSync( string url, WWWReceiver receiver, System.Type t, WWWParamList param)
		{
            string strurl = _prefix + url;//파라미터를 포함한 주소에 쿼리스트링를 첨가해주었다
            // Without a param list the URL gets no question mark.
            if (param != null)
            {
                strurl += "?";
                strurl += param.GetParams();
            }
            using (WWW www = new WWW(strurl))
			{
				yield return www;
				
				Receive( www, receiver, t );
			}
		}
		
		public void OpenASync( string url, MonoBehaviour res, System.Type t, WWWReceiver receiver, WWWParamList param )
		{
			res.StartCoroutine( OpenSync( url, receiver, t, param ) );
		}

		public void OpenASync( string url, MonoBehaviour res, System.Type t, WWWReceiver receiver, WWWForm form )
		{
			res.StartCoroutine( OpenSync( url, receiver, t, form ) );
		}

		public void OpenASync( string url, MonoBehaviour res, System.Type t, WWWReceiver receiver )
		{
			res.StartCoroutine( OpenSync( url, receiver, t ) );
		}

		protected string _prefix = "";
	}
}
