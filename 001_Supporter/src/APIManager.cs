using System.Reflection;
using System.Text;

using UnityEngine;

public class APIManager : Singleton<APIManager>
{
    #region VARIABLE

    public enum eParamType
    {
        QueryString,    // url?name=value&name=value
        Segment,        // url/value/value
    }

    public class CallbackHandler : EventDispatcher
    {
        /// <summary>
        /// Type을 통해서 Event 제거
        /// </summary>
        /// <param name="type"> Callback 자료형 </param>
        public new void RemoveHandler(System.Type type)
        {
            if (_dicEventHandler.ContainsKey(type) == false)
            {
                if (isUseDebugLog == true)
                    Debug.LogError("[EventDispatcher.RemoveHandler]none event:" + type.Name);
                return;
            }
            System.Collections.Generic.List<EventHandlerBase> list = _dicEventHandler[type];
            if (list == null)
            {
                if (isUseDebugLog == true)
                    Debug.LogError("[EventDispatcher.RemoveHandler]listEventHandlerBase is null");
                return;
            }
            list.Clear();
        }
    }

    #region MEMBER_VARIABLE

    CallbackHandler _callbackHandler = new CallbackHandler();

    StringBuilder _sbParam = new StringBuilder();

    #endregion //MEMBER_VARIABLE


    #endregion //VARIABLE


    /// <summary>
    /// CallbackEvent 등록
    /// </summary>
    /// <typeparam name="TRes"> Response Class </typeparam>
    /// <param name="__res"> Response 시 호출 Callback </param>
    public void AddCallbackListener<TRes>(EventDispatcher.EventDelegate<TRes> __res)
    {
        _callbackHandler.AddHandler(__res);
    }

    /// <summary>
    /// CallbackEvent 제거
    /// </summary>
    /// <typeparam name="TRes"> Response Class </typeparam>
    /// <param name="__res"> Response 시 호출 Callback </param>
    public void RemoveCallbackListener<TRes>(EventDispatcher.EventDelegate<TRes> __res)
    {
        _callbackHandler.RemoveHandler(__res);
    }


    /// <summary>
    /// API 송신
    /// </summary>
    /// <typeparam name="TRes"> Response Class </typeparam>
    /// <param name="__req"> Request Class </param>
    /// <param name="__res"> Response 시 호출 Callback </param>
    /// <param name="__paramType"> Request Parameter Format </param>
    public void SendAPI<TRes>(API_HEADER_REQ __req, EventDispatcher.EventDelegate<TRes> __res, eParamType __paramType = eParamType.QueryString)
    {
        string szParam = MakeStringParam(__req, __paramType);
        string szUrl = __req.GetWebUrl(szParam);

        //item, type
        // The callback is listed only when this request's own answer arrives, so another request
        // of the same response type still waiting gets its own answer, not this one.
        DownManager.AddAPIManagerCallback(EDownManagerType.API, szUrl, false, (__item, __type) => { AddCallbackListener(__res); OnAPI_Success(__item, __type); }, OnAPI_Failed, typeof(TRes));
    }

    /// <summary>
    /// Request ToString
    /// </summary>
    /// <typeparam name="T"> Request Class </typeparam>
    /// <param name="__t"> Request Inctance </param>
    /// <param name="__paramType"> Format Type</param>
    /// <returns></returns>
    string MakeStringParam<T>(T __t, eParamType __paramType) where T : API_HEADER_REQ
    {
        System.Type __type = __t.GetType();
        FieldInfo[] fieldInfos = __type.GetFields();

        if (fieldInfos == null || fieldInfos.Length == 0)
            return string.Empty;

        _sbParam.Remove(0, _sbParam.Length);
        for (int i = 0; i < fieldInfos.Length;)
        {
            if (__paramType == eParamType.Segment)
            {
                _sbParam.Append(fieldInfos[i].GetValue(__t));
                if (++i < fieldInfos.Length)
                {
                    _sbParam.Append("/");
                }
            }
            else
            {
                _sbParam.Append(fieldInfos[i].Name);
                _sbParam.Append("=");
                _sbParam.Append(fieldInfos[i].GetValue(__t));
                if (++i < fieldInfos.Length)
                {
                    _sbParam.Append("&");
                }
            }
        }
        string szResult = _sbParam.ToString();
        _sbParam.Remove(0, _sbParam.Length);
        return szResult;
    }

    /// <summary>
    /// API 송신 성공 시 호출
    /// </summary>
    /// <param name="__item"></param>
    /// <param name="__type"></param>
    void OnAPI_Success(CDownManagerItem __item, System.Type __type)
    {
        string szRet = __item.objDownloaded as string;

        SimpleJSON.JSONNode N = SimpleJSON.JSONNode.Parse(szRet);
        if (N == null)
            return;

        //serialize
        object obj = JsonUtility.FromJson(szRet, __type);

        _callbackHandler.ExecuteEvent(obj);
        _callbackHandler.RemoveHandler(__type);
    }

    /// <summary>
    /// API 송신 실패 시 호출
    /// </summary>
    /// <param name="p_item"></param>
    /// <param name="__type"></param>
    void OnAPI_Failed(CDownManagerItem p_item, System.Type __type)
    {
        Debug.LogError("OnAPI_Failed: " + p_item.eStatus.ToString() + "   Type: " + __type.ToString());

        _callbackHandler.RemoveHandler(__type);
    }
}
