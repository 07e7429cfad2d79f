/*
 * Reads and writes objects as XML with XmlSerializer, from a file path or a string, and all four
 * deserialize methods share one reader setup. Deserialize errors are logged with
 * Debug.LogException and then thrown to the caller. The Serialize methods overwrite the file at
 * path, return false only for a null or empty path, and let other exceptions pass up unlogged.
 * SubString and SubStringFirst return the text after the last or first occurrence of a marker.
 */
using UnityEngine;

using System;
using System.IO;

using System.Xml;
using System.Xml.Serialization;

namespace syviTia {
	public class XmlHelper 
	{
		/// <summary>
		/// DTDs in the input are skipped instead of raising an error, and with no XmlResolver,
		/// external resources are not fetched while reading.
		/// </summary>
		static XmlReader CreateSafeReader( TextReader reader )
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			return XmlReader.Create( reader, settings );
		}

		/// <summary>
		/// Returns the deserialized object as object, so callers cast it to type themselves.
		/// </summary>
		public static object DeserializeFile( string path, Type type )
		{
			object ret = null;

			try
			{
				StreamReader reader = new StreamReader( path );
				if( null != reader )
				{
                    XmlSerializer s = new XmlSerializer(type);
                    if (null != s)
                    {
                        ret = s.Deserialize(CreateSafeReader(reader));
                    }
                    reader.Close();
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				throw e;
			}
            return ret;
		}

		
		/// <summary>
		//Xml helper로 serialize된 파일을 T형 Object로 Deserialize한다.
		/// </summary>
		/// <returns>Instance of a T.</returns>
		/// <param name="path">파일 전체 경로.</param>
		public static T DeserializeFile<T>( string path ) where T: class
		{
			T type = null;
			try
			{
				StreamReader reader = new StreamReader( path );
				if( null != reader )
				{
					XmlSerializer s = new XmlSerializer(typeof(T));
					if( null != s)
					{
						type = s.Deserialize( CreateSafeReader( reader ) ) as T ;
					}
					reader.Close();
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				throw e;
			}

			return (T)type;
		}

        /// <summary>
        /// Works like DeserializeFile but takes the XML text itself instead of a file path.
        /// </summary>
        public static object Deserialize(string contents, Type type)
        {
            object ret = null;

            try
            {
                StringReader reader = new StringReader(contents);

                if (null != reader)
                {
                    XmlSerializer s = new XmlSerializer(type);
                    if (null != s)
                    {
                        ret = s.Deserialize(CreateSafeReader(reader));
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                throw e;
            }
            return ret;
        }

		/// <summary>
		//string을 T형 Object로 Deserialize한다.
		/// </summary>
		/// <returns>Instance of a T.</returns>
		/// <param name="contents">Contents.</param>
		public static T Deserialize<T>( string contents ) where T: class
		{
			T type = null;
			try
			{
				StringReader reader = new StringReader( contents );

				if( null != reader )
				{
					XmlSerializer s = new XmlSerializer(typeof(T));
					if( null != s)
					{
						type = s.Deserialize( CreateSafeReader( reader ) ) as T ;
					}
					reader.Close();
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				throw e;
			}

			return (T)type;
		}

		public static bool Serialize( string path, object contents, Type type )
		{
			// A null or empty path returns false before any file is touched.
			if( null == path || "" == path )
				return false;

			// StreamWriter creates the file or truncates an existing one, and writes UTF-8.
			StreamWriter writer = new StreamWriter( path );
			if( null == writer )
				return false;
			XmlSerializer s = new XmlSerializer( type );
			if( null == s)
			{
				writer.Close();
				return false;
			}
			// If contents cannot be written by a serializer for type, this call throws to the
			// caller.
			s.Serialize( writer, contents );
			writer.Close();

			return true;
		}

		/// <summary>
		/// Xmls the serialize.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="contents">Contents.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static bool Serialize<T>( string path, T contents ) where T: class
		{
			// Same checks and overwrite behavior as the Type overload, using typeof(T) for the
			// serializer.
			if( null == path || "" == path )
				return false;

			StreamWriter writer = new StreamWriter( path );
			if( null == writer )
				return false;
			XmlSerializer s = new XmlSerializer( typeof(T) );
			if( null == s)
			{
				writer.Close();
				return false;
			}
			s.Serialize( writer, contents );
			writer.Close();	

			return true;
		}

		/// <summary>
		/// SubString("a/b/c", "/") gives "c", and when dest does not occur, source is returned
		/// unchanged.
		/// </summary>
		public static string SubString( string source, string dest )
		{
			int pos = source.LastIndexOf( dest );
			if( 0 > pos )
				return source;
			
			return source.Substring( pos + dest.Length );
		}

		
		/// <summary>
		/// SubStringFirst("a/b/c", "/") gives "b/c", and when dest does not occur, source is
		/// returned unchanged.
		/// </summary>
		public static string SubStringFirst( string source, string dest )
		{
			int pos = source.IndexOf( dest );
			if( 0 > pos )
				return source;
			return source.Substring( pos + dest.Length );
		}

	}//end of XmlHelper
}
