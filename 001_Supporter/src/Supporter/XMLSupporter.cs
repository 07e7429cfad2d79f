/*
 * Loads objects from XML with XmlSerializer, either from a file read with a chosen encoding (UTF-8
 * by default) or from a string. It also checks whether a file starts with a byte order mark. The
 * file loader hands parsing to Deserialize and turns any exception it throws into a logged null
 * result.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

#pragma warning disable 219, 162

namespace Supporter
{
	public static class XMLSupporter
	{
		/// <summary>
		/// utf8형식으로 저장된 파일로부터 xml파일을 불러온다.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="__strFilePath"></param>
		/// <returns></returns>
		public static T LoadXmlFromFile<T>(string __strFilePath) where T : class
		{
			return LoadXmlFromFile<T>(__strFilePath, Encoding.UTF8);
		}
		
		/// <summary>
		/// 인코딩 지원되는 것으로 저장된 파일로부터 xml 파일을 불러온다.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="__strFilePath"></param>
		/// <param name="__encoding"></param>
		/// <returns></returns>
		public static T LoadXmlFromFile<T>(string __strFilePath, Encoding __encoding) where T : class
		{
			// A missing file only raises a warning and yields null.
			if (File.Exists(__strFilePath) == false)
			{
				Debug.LogWarning(string.Format("File({0}) does not exists", __strFilePath));
				return default(T);
			}

			// Passing false turns off byte order mark detection, so the given encoding is always
			// used.
			using (StreamReader _sr = new StreamReader(__strFilePath, __encoding, false))
			{
				try
				{
					return Deserialize<T>(_sr.ReadToEnd());
				}
				catch (System.Exception _e)
				{
					// Deserialize already logs the failure before rethrowing, so a parse error is
					// logged twice, and then null is returned.
					Debug.LogError("LoadXmlUTF8FromFile err: " + _e);
					return default(T);
				}
				finally
				{
					_sr.Close();
				}
			}
		}

		/// <summary>
		/// xml 형식으로 기계어 값을 반환
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="__strContents"></param>
		/// <returns></returns>
		public static T Deserialize<T>(string __strContents) where T : class
		{
			// Null or empty text logs an error and returns null without creating a serializer.
			if (string.IsNullOrEmpty(__strContents))
			{
				Debug.LogError("Deserialize __strContents is null or empty. type:" + typeof (T).Name);
				return default(T);
			}

			using (StringReader _sr = new StringReader(__strContents))
			{
				if (_sr == null)
				{
					Debug.LogError("reader is null. type:" + typeof (T).Name + ", strContents:" + __strContents);
					return default(T);
				}

				XmlSerializer _xmlSerializer = new XmlSerializer(typeof (T));
				if (_xmlSerializer == null)
				{
					Debug.LogError("serializer is null. type:" + typeof (T).Name + ", strContents:" + __strContents);
					return default(T);
				}
				try
				{
					XmlReaderSettings _settings = new XmlReaderSettings();
					// DTD declarations are ignored and no resolver is set, so external entities in
					// the text are not fetched while reading.
					_settings.DtdProcessing = DtdProcessing.Ignore;
					_settings.XmlResolver = null;
					using (XmlReader _xmlReader = XmlReader.Create(_sr, _settings))
					{
						return _xmlSerializer.Deserialize(_xmlReader) as T;
					}
				}
				catch (System.Exception _e)
				{
					Debug.LogError(string.Format("Deserialize Error.\nType:{0}\nContents:{1}\nErr:{2}", typeof (T).Name, __strContents, _e));
					// The error is logged with the full contents and then rethrown to the caller.
					throw _e;
				}
				finally
				{
					_sr.Close();
				}
			}
		}

		/// <summary>
		/// 문자열에 BOM이 있는지 체크한다
		/// </summary>
		/// <param name="__strMsg"></param>
		/// <returns></returns>
		public static bool CheckHasBomFromString(string __strMsg)
		{
			// The argument is opened as a file path. The reader starts with a UTF-8 encoding that
			// has no BOM and detects marks by default. Reading one character lets it switch
			// CurrentEncoding when the file begins with a mark, so any change means a BOM was
			// found. An empty file keeps the starting encoding and reports false.
			UTF8Encoding _utf8EncodingCheck = new UTF8Encoding(false);
			using (var reader = new StreamReader(__strMsg, _utf8EncodingCheck))
			{
				reader.Read();
				if (Equals(reader.CurrentEncoding, _utf8EncodingCheck))
				{
					Debug.Log("non BOM");
					return false;
				}
				else
				{
					Debug.Log("has BOM");
                    return true;
				}
			}
		}
	}
}
