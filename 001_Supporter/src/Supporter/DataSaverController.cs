/*
 * Saves chosen packet and API objects to files by server ID, and describes saved files with
 * DataSaverModel entries. A model parses a backtick-separated file name and asks the
 * DataSaverController singleton to load the object. DataSaverDefine gates saving: with its
 * save-everything switch on, any object is saved under its runtime type name; otherwise only
 * objects whose exact type is listed are saved. CreateDirectory builds a nested folder path one
 * segment at a time.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 414

namespace Supporter
{
    public class DataSaverModel
    {
        public string filePath;
        public string screenName;
        public int serverID;
        public string type;

        object _obj;
        
        public object GetObject()
        {
            return _obj;
        }
        
        public System.Type GetObjectType()
        {
            if (_obj == null)
            {
                return null;
            }

            return _obj.GetType();
        }

        public void Execute()
        {
            Debug.Log("Run.filePath: "+filePath);
        }
        
        /// <summary>
        /// The name must split on '`' into exactly four parts, or the method logs and returns false
        /// with no fields changed. The third part is the server ID and the fourth is the type name
        /// with its last extension removed. For example, "x`y`7`Game.Packet.xml" gives type
        /// "Game.Packet", screenName "Game.Packet_ServerID:7" and serverID 7. A non-numeric ID
        /// makes int.Parse throw after filePath, type and screenName are already set.
        /// </summary>
        public bool Load(string __filePath)
        {
            var _arrTmp = __filePath.Split('`');
            if (_arrTmp == null || _arrTmp.Length != 4)
            {
                Debug.LogError("is wrong:"+__filePath);
                return false;
            }

            filePath = __filePath;
            type = _arrTmp[3];
            var _iLastIndex = type.LastIndexOf('.');
            // A dot at index 0 is not treated as an extension, so a name like ".xml" is kept
            // whole.
            if (_iLastIndex > 0)
            {
                type = type.Remove(_iLastIndex, type.Length - _iLastIndex);
            }
            screenName = type + "_ServerID:" + _arrTmp[2];
            serverID = int.Parse(_arrTmp[2]);
            _obj = DataSaverController.Instance.DoLoadData_FromFile(filePath, type);
            return true;
        }

        public void Run()
        {

        }
    }
    public class DataSaverController : ClassSingleton<DataSaverController>
    {
        #region props
        /// @brief 저장된 패킷 로컬경로 - Mobile Only
        public readonly string strLocalDirectoryPath = Application.persistentDataPath+"/.local_testpacketdata/";
        public List<DataSaverModel> refListEverySlot;        
        #endregion

        /// @brief 검사하고 저장함
        public void CheckAndSavePacket<T>(int __iServerID, T __t) where T : class
        {
            if (DataSaverDefine.isSaveEveryPacket == true)
            {
                DoSaveFile_FromData(__iServerID, __t, __t.GetType().FullName);
                return;
            }
            
            for (int i=0; i<DataSaverDefine.SavePacketType.Length;i++)
            {
                // Equals on Type matches the exact runtime type only, so a subclass of a listed
                // type is not saved.
                if (DataSaverDefine.SavePacketType[i].Equals(__t.GetType()) == true)
                {
                    DoSaveFile_FromData(__iServerID, __t, DataSaverDefine.SavePacketType[i].FullName);
                    return;
                }
            }
        }
        
        /// @brief API 검사하고 저장함
        public void CheckAndSaveAPI<T>(T __t) where T : class
        {
            if (DataSaverDefine.isSaveEveryPacket == true)
            {
                // API objects carry no server ID, so all of them are saved under the fixed ID 100.
                DoSaveFile_FromData(100, __t, __t.GetType().FullName);
                return;
            }
            
            for (int i=0; i<DataSaverDefine.SaveAPIType.Length;i++)
            {
                if (DataSaverDefine.SaveAPIType[i].Equals(__t.GetType()) == true)
                {
                    DoSaveFile_FromData(100, __t, DataSaverDefine.SaveAPIType[i].FullName);
                    return;
                }
            }
        }

        /// @brief 저장
        public void DoSaveFile_FromData<T>(int __iServerID, T __tType, string __strTypeFullName=null) where T : class
        {
        }
        
        /// @brief 불러오기
        public System.Object DoLoadData_FromFile(string __filePath, string __type)
        {
            return null;
        }
        
        /// @brief 파일 생성
        public void CreateDirectory(string __dirName)
        {
            // Only the directory part of the argument is used, so a file path creates its folder,
            // while a folder path without a trailing '/' creates only its parent. Segments are
            // rejoined with '/' and created from the root down; "a/b/c/f.txt" creates "a/", then
            // "a/b/", then "a/b/c/".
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
