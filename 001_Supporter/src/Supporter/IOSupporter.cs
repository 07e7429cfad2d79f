/*
 * Writes an object to a JSON text file and reads it back with Unity's JsonUtility. It also creates
 * the folders a path needs, segment by segment, the same way as
 * DataSaverController.CreateDirectory.
 */
using UnityEngine;
using System.IO;

namespace Supporter
{
    /// <summary>
    /// 입출력을 도와주는 도우미 모음
    /// </summary>
    public class IOSupporter
    {
        /// <summary>
        /// 객체를 json text 파일로 저장한다
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        public static void WriteToJsonFile<T>(string filePath, T objectToWrite, bool append = false, bool prettyPrint = true) where T : new()
        {
            TextWriter writer = null;

            // JsonUtility serializes only what Unity can serialize, such as public or
            // [SerializeField] fields. With append true, the text goes after the file's existing
            // content, so repeated writes leave several JSON objects in one file.
            string contentsToWriteToFile = JsonUtility.ToJson(objectToWrite, prettyPrint);
            using (writer = new StreamWriter(filePath, append))
            {
                writer.Write(contentsToWriteToFile);
            }
        }

        /// <summary>
        /// json text 파일로부터 객체를 생성한다
        /// </summary>
        /// <typeparam name="T">잘못된 타입을 캐스팅하지 않도록 반드시 확인!</typeparam>
        /// <param name="filePath"></param>
        /// <returns>캐스팅한 객체</returns>
        public static T ReadFromJsonFile<T>(string filePath) where T : new()
        {
            using (var reader = new System.IO.StreamReader(filePath))
            {
                // The whole file is read into one string before FromJson parses it into a T.
                return JsonUtility.FromJson<T>(reader.ReadToEnd());
            }
        }

        /// @brief 파일 생성
        public static void CreateDirectory(string __dirName)
        {
            // Works on Path.GetDirectoryName of the argument, then creates each '/'-joined prefix
            // that does not yet exist, from the root down.
            __dirName    = Path.GetDirectoryName(__dirName);
            if (Directory.Exists(__dirName) == false)
            {
                var _arrTmp  = __dirName.Split('/');
                if (_arrTmp == null || _arrTmp.Length == 0)
                {
                    Debug.LogError("is wrong path:"+__dirName);
                    return;
                }

                var _strCreatedDir = string.Empty;
                for(int i=0; i<_arrTmp.Length;i++)
                {
                    _strCreatedDir += _arrTmp[i]+"/";
                    if (Directory.Exists(_strCreatedDir) == false)
                    {
                        Directory.CreateDirectory(_strCreatedDir);
                    }
                }
            }
        }
    }
}
