/*
 * Static helpers and extension methods for Unity objects: activation and destruction that skip
 * null, path lookups that log instead of throwing, string building, layer and culling-mask edits,
 * and a few app-level actions. The destroy helpers use Destroy while playing and DestroyImmediate
 * in edit mode. When playing they detach from the parent first, because Destroy only takes effect
 * at the end of the frame. SafeFindGameObject and SafeFindComponent both go through FindTransform
 * and fill their ref target only when it is still empty.
 */
using System;
using UnityEngine;
using System.Text;

/// <summary>
/// 유니티 클래스 확장성 재정의
/// </summary>
public static class Util
{
    /// <summary>
    /// Returns white when TryParseHtmlString rejects the string. For example, "#FF0000" parses to
    /// red while "zz" gives white.
    /// </summary>
    public static UnityEngine.Color TryParseColor(string __strHexColor)
    {
        UnityEngine.Color colOut;
        if (UnityEngine.ColorUtility.TryParseHtmlString(__strHexColor, out colOut) == false)
        {
            Debug.Log("Parsing Error -> TryParseColor");
            return UnityEngine.Color.white;
        }

        return colOut;
    }

    /// <summary>
    /// GameObject OnOff
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="b"></param>
    public static void SafeOnOffGameObject(this GameObject obj, bool b)
    {
        // The comparison uses Unity's overloaded null check, so a destroyed GameObject is also
        // skipped.
        if( null != obj)
        {
            obj.SetActive(b);
        }
    }


    /// <summary>
    /// GameObject 삭제
    /// </summary>
    /// <param name="obj"></param>
    public static void SafeDestroyGameObject(this GameObject obj)
    {
        if (null != obj)
        {
            // 유니티 에디터 혹은 실기가 아니냐
            if (Application.isPlaying)
            {
                obj.transform.parent = null;
                UnityEngine.Object.Destroy((UnityEngine.Object)obj);
            }
            // 씬편집모드
            else
            {                
                UnityEngine.Object.DestroyImmediate((UnityEngine.Object)obj);
            }

            obj = null;
        }
    }

    /// <summary>
    /// Transform 삭제
    /// </summary>
    /// <param name="t"></param>
    public static void SafeDestroyTransform(this Transform t)
    {
        // Destroys the whole GameObject that owns the transform, not only the component.
        if (null != t)
        {
            // 유니티 에디터 혹은 실기가 아니냐
            if (Application.isPlaying)
            {
                t.parent = null;
                UnityEngine.Object.Destroy((UnityEngine.Object)t.gameObject);
            }
            // 씬편집모드
            else
            {                
                UnityEngine.Object.DestroyImmediate(t.gameObject);
            }
        }
    }

    /// <summary>
    /// UnityEngine Object 오브젝트 파괴 확장성
    /// </summary>
    /// <param name="obj"></param>
    public static void SafeDestroy(this UnityEngine.Object obj)
    {
        // A Transform or a GameObject destroys the owning GameObject. Any other object, such as a
        // component or an asset, is destroyed on its own.
        if (obj != null)
        {
            if (obj is Transform)
            {
                Transform trans = obj as Transform;

                GameObject goObj = trans.gameObject;

                // 씬편집모드
                if (Application.isPlaying)
                {
                    trans.parent = null;
                    UnityEngine.Object.Destroy(goObj);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(goObj);
                }
            }
            else if (obj is GameObject)
            {
                GameObject goObj = obj as GameObject;

                Transform trans = goObj.transform;

                // 씬편집모드
                if (Application.isPlaying)
                {
                    trans.parent = null;
                    UnityEngine.Object.Destroy(goObj);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(goObj);
                }
            }
            else
            {
                // 씬편집모드
                if (Application.isPlaying)
                {
                    UnityEngine.Object.Destroy(obj);
                }
                else
                {
                    UnityEngine.Object.DestroyImmediate(obj);
                }
            }
        }
    }

    /// <summary>
    /// 트랜스 폼찾기
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static Transform FindTransform(Transform tr, string path)
    {
        // Find takes a path relative to tr, such as "Panel/Button". A null tr or path, or a path
        // that matches nothing, returns null after logging.
        if (tr != null && path != null)
        {
            Transform trFind = tr.Find(path);
            if (trFind == null)
            {
                Debug.LogError("Not found Object Util::FindTransform path:" + path);
            }
            else
            {
                return trFind;
            }
        }

        Debug.LogError("Null refence Object Util::SafeFindComponent path:" + path);
        return null;
    }

    /// <summary>
    /// GameObject 를 찾는다
    /// </summary>
    /// <param name="target"></param>
    /// <param name="tr"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool SafeFindGameObject(ref GameObject target, Transform tr, string path)
    {
        // An already-filled target is left alone and reported as false, so false means either
        // there was nothing to do or the lookup failed.
        if (null != target)
        {
            return false;
        }

        Transform trFind = FindTransform(tr, path);

        // When FindTransform returns null, reading gameObject throws, and the catch turns that
        // into a logged false.
        try
        {
            target = trFind.gameObject;
            return true;
        }
        catch
        {
            Debug.LogError("Not found Path Util::SafeFindGameObject Name:" + (null != tr ? tr.name : "null") + " path:" + path);
            return false;
        }
    }


    /// <summary>
    /// 컴포넌트가 있는지 찾는다.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="target"></param>
    /// <param name="tr"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool SafeFindComponent<T>(ref T target, Transform tr, string path) where T : class
    {
        // target.Equals(null) is true for a destroyed Unity object, so a reference to one is
        // treated as empty and looked up again.
        if (null != target && false == target.Equals(null))
        {
            return false;
        }

        Transform trFind = FindTransform(tr, path);

        try
        {
            target = trFind.GetComponent<T>();

            if (null != target)
            {
                return true;
            }
            else
            {
                Debug.LogError("Not found Component Util::SafeFindComponent Name:" + tr.name + " path:" + path + " Type:" + typeof(T).ToString());
                return false;
            }
        }
        catch
        {
            Debug.LogError("Not found Path Util::SafeFindComponent Name:" + (null != tr ? tr.name : "null") + " path:" + path);            
            return false;
        }
    }


    /// <summary>
    /// String을 배열로 가져와서 하나로 합쳐준다
    /// </summary>
    /// <param name="arrStr"></param>
    /// <returns></returns>
    public static string GetMakeString(params string[] arrStr)
    {    
        // Clears and refills the one shared sb under a lock on it. For example, ("Lv.", "10")
        // gives "Lv.10".
        lock (sb)
        {
            sb.Remove(0, sb.Length);

            for (int i = 0; i < arrStr.Length; i++)
            {
                sb.Append(arrStr[i]);
            }
        }

        return sb.ToString();
    }   


    /// <summary>
    /// Example: usn 42 gives the value of GlobalDefine.szApiUrlCALDERA followed by "Avatar/42".
    /// </summary>
    public static string GetMakeStringUrlToUSN(int usn)
    {
        return string.Format("{0}Avatar/{1}", GlobalDefine.szApiUrlCALDERA, usn);
    }


    /// <summary>
    /// Opens the fixed store page through PopupManager's web view.
    /// </summary>
    public static void OnWebUpdatePage()
    {
        string szUrl = string.Empty;
        szUrl = string.Format("https://play.google.com/store/apps/details?id=com.example.cardgame");

        PopupManager.Instance.OpenWebView(szUrl);
    }

    public static void OnCloseApplication()
    {
        Application.Quit();
    }

        public static string GetLanguageCode()
        {
        string languageName = string.Empty;
        // Languages without a case here fall back to "EN".
        switch (GlobalDefine.eLanguage)
        {
            case E_LANGUAGE.eLanguage_Kor:
                languageName = "KR";
                break;
            case E_LANGUAGE.eLanguage_Chn_TC:
                languageName = "TC";
                break;
            case E_LANGUAGE.eLanguage_Chn_SC:
                languageName = "SC";
                break;
            case E_LANGUAGE.eLanguage_Eng:
                languageName = "EN";
                break;
            default:
                languageName = "EN";
                break;
        }

        return languageName;
    }

    /// <summary>
    /// Bitwise OR turns on the given layer bits and leaves the others as they were, e.g. 0b0001 |
    /// 0b0100 = 0b0101.
    /// </summary>
    public static void ShowLayerCulling(this Camera cam, int layerMask)
    {
        if(null != cam)
        {
            cam.cullingMask = cam.cullingMask | layerMask;
        }
    }

    public static void ShowLayerCulling(this Camera cam, string layer)
    {
        if (null != cam)
        {
            // 1 << index turns a layer index into its mask bit, so layer 5 becomes 32.
            ShowLayerCulling(cam, 1 << LayerMask.NameToLayer(layer));
        }
    }

    public static void HideLayerCulling(this Camera cam, int layerMask)
    {
        if (null != cam)
        {
            // AND with the inverted mask clears only the given bits, e.g. 0b0111 & ~0b0010 =
            // 0b0101.
            cam.cullingMask = cam.cullingMask & ~layerMask;
        }        
    }

    public static void HideLayerCulling(this Camera cam, string layer)
    {
        if (null != cam)
        {
            HideLayerCulling(cam, 1 << LayerMask.NameToLayer(layer));
        }
    }


    /// <summary>
    /// layerMask is used as a layer index (0 to 31), not a bit mask. It is set on obj and, through
    /// recursion, on every descendant.
    /// </summary>
    public static void ChangeLayerAll(this GameObject obj, int layerMask)
    {
        if(null == obj)
        {
            Debug.LogError(" NULL ChangeLayerAll ");
            return;
        }

        obj.layer = layerMask;       
        int iChildCount = obj.transform.childCount;

        if(iChildCount > 0)
        {
            for(int i = 0; i < iChildCount; i++)
            {
                ChangeLayerAll(obj.transform.GetChild(i).gameObject, layerMask);
            }
        }
    }


    public static void ChangeLayerAll(this GameObject obj, string layerString)
    {
        if (null == obj)
        {
            Debug.LogError(" NULL ChangeLayerAll ");
            return;
        }
        ChangeLayerAll(obj, LayerMask.NameToLayer(layerString));
    }


    /// <summary>
    /// The lookahead matches each point after a digit that is followed by a multiple of three
    /// digits up to the end of the digit run, so "1234567" becomes "1,234,567".
    /// </summary>
    public static string GetThousandsSeparators(string strInputData)
    {
        string regex = @"(?<=[0-9])(?=([0-9][0-9][0-9])+(?![0-9]))";
        string source = strInputData;
        return System.Text.RegularExpressions.Regex.Replace(source, regex, ",");
    }

    #region Private member

    /// <summary>
    /// Every GetMakeString call shares this builder, which is why that method locks it.
    /// </summary>
    private static StringBuilder sb = new StringBuilder();

    #endregion
}
