using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class LocalCacheTexture : Singleton<LocalCacheTexture>
{
    /// <summary>
    /// 파일 읽기
    /// </summary>
    /// <param name="__path"></param>
    /// <returns></returns>
    public Texture2D Read(string __path, out bool __isExistFileReadComplete)
    {
        return DoRead(__path, out __isExistFileReadComplete);
    }

    /// <summary>
    /// 파일 쓰기
    /// </summary>
    /// <param name="__url"></param>
    /// <param name="__texture"></param>
    /// <returns></returns>
    public bool Write(string __url, Texture2D __texture)
    {
        return DoWrite(__url, __texture);
    }

    /// <summary>
    /// Returns null with the flag false when no usable file name can be built from the path or the
    /// file is not cached yet.
    /// </summary>
    Texture2D DoRead(string __path, out bool __isExistFileReadComplete)
    {
        //초기화
        Clear();

        //파일명 조합, 로컬 파일 존재여부 확인
        bool isLocalExist;
        string strFilename = GetTextureName(__path, out isLocalExist);
        if (string.IsNullOrEmpty(strFilename))
        {
            __isExistFileReadComplete = false;
            return null;
        }

        //파일이 존재하지 않는지 확인
        if (!isLocalExist)
        {
            __isExistFileReadComplete = false;
            return null;
        }

        //파일을 바이트 배열로 읽기
        byte[] byBinary = File.ReadAllBytes(strLocalTextureDirectoryPath + strFilename);

        //주의: 지원되는 파일, 한계 크기에 대해서는 Texture2D.LoadImage. 텍스처의 크기는 자동으로로드 된 이미지, DDS 파일 등에 의해 결정된다.
        Texture2D texture2D = new Texture2D(2, 2, TextureFormat.RGB24, false);

        if (!texture2D.LoadImage(byBinary))
        {
            UnityEngine.Object.Destroy(texture2D);
            File.Delete(strLocalTextureDirectoryPath + strFilename);
            __isExistFileReadComplete = false;
            return null;
        }

        __isExistFileReadComplete = true;

        return texture2D;
    }

    /// <summary>
    /// Writes a texture as PNG once per file name; an existing file counts as success and is not
    /// overwritten.
    /// </summary>
    bool DoWrite(string __url, Texture2D __texture)
    {
        //텍스처 널 체크
        if (__texture == null)
        {
            return false;
        }

        //초기화
        Clear();

        //파일명 조합, 로컬 파일 존재여부 확인
        bool isLocalExist;
        string strFilename = GetTextureName(__url, out isLocalExist);
        if (string.IsNullOrEmpty(strFilename))
        {
            return false;
        }

        //파일이 이미 존재하는지 확인
        if (isLocalExist)
        {
            return true;
        }

        //텍스쳐를 바이트 배열로 변환
        byte[] byBinary = __texture.EncodeToPNG();

        //파일의 위치가 없으면 폴더 생성
        if (!System.IO.Directory.Exists(strLocalTextureDirectoryPath))
        {
            System.IO.Directory.CreateDirectory(strLocalTextureDirectoryPath);
        }

        //바이트 배열을 파일로 복사
        File.WriteAllBytes(strLocalTextureDirectoryPath + strFilename, byBinary);

        return true;
    }

    bool _isInit = false;
    /// <summary>
    /// Builds the cache directory path on first use, then empties the shared builder so each name
    /// starts from scratch.
    /// </summary>
    void Clear()
    {
        //초기화
        if(_isInit == false)
        {
            sb = new StringBuilder();
            strLocalTextureDirectoryPath = Application.persistentDataPath + "/.localtexture/";
            _isInit = true;
        }

        sb.Remove(0, sb.Length);
    }

    string strLocalTextureDirectoryPath;
    StringBuilder sb;
    /// <summary>
    /// Builds a cache file name from up to the last three valid path segments, lowercased and
    /// joined right to left with underscores.
    /// </summary>
    string GetTextureName(string __path, out bool __isLocalExist)
    {
        //초기화
        Clear();

        //Texture 로컬 경로 초기화
        __path = __path != null ? __path : string.Empty; //url이 null 이면 string.Empty 대입한다.

        //Texture 파일 이름 조합 
        string[] filnames = __path.Split('/');
        // Split always returns at least one element, so this branch is always taken.
        if(filnames.Length >=1)
        {
            //url의 끝에 이름이 잘못된게 있으면 cache지원하지 않음
            if(filnames[filnames.Length -1].IndexOfAny(Path.GetInvalidFileNameChars()) == -1)
            {
                int iParsed = 0;
                for (int i = filnames.Length - 1; i >= 0; i--)
                {
                    if (filnames[i].IndexOfAny(Path.GetInvalidFileNameChars()) == -1)
                    {
                        // sb.Length - 1 is compared with the character code of '_', so this only
                        // checks the length, not the last character.
                        if (i != 0 && sb.Length > 0 && sb.Length - 1 != '_')
                            sb.Insert(0, "_");
                        sb.Insert(0, filnames[i].ToLower());
                        iParsed++;
                        if (iParsed >= 3)
                        {
                            break;
                        }
                    }
                }
            }
            
        }
        else
        {
            //URL만 있는 경우 파일명 사용
            if (__path.IndexOfAny(Path.GetInvalidFileNameChars()) == -1)
            {
                sb.Append(__path.ToLower());
            } 
        }

        // An empty name logs an error and is returned as empty, which callers treat as not
        // cacheable.
        if (sb.Length > 0)
        {
            //로컬에 파일 있는지 확인
            if (File.Exists(strLocalTextureDirectoryPath + sb.ToString()))
            {
                __isLocalExist = true;
                return sb.ToString();
            }
        }
        else
        {
            Debug.LogError("[Dev.Debug]path is wrong:" + __path);
        }

        __isLocalExist = false;
        return sb.ToString();
    }
}
