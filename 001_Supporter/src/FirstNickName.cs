/*
 * Runs the nickname change popup: the OK button checks the typed name locally, then sends it to
 * the server through DownManager, and CBApiNickNameChange reads the JSON reply. The field _state
 * decides what OK does. It starts as eChange on every enable and becomes eComplete only after a
 * reply with code 0. On success the global nickname is updated and an event is fired. On failure a
 * red warning label shows the message for the returned code.
 */
using System.Text;
using SimpleJSON;
using System;
using System.Linq;
using UnityEngine;


public class FirstNickName : PopupBase
{
    [SerializeField] UIInput _inputScreenName;
    [SerializeField] UILabel _lblWarning;
    [SerializeField] UILabel _lblResult;

    /// <summary>
    /// eChange makes OK send a change request; eComplete makes OK just close the popup.
    /// </summary>
    enum E_STATE
    {
        eChange,
        eComplete,
    }

    E_STATE _state = E_STATE.eChange;


    /// <summary>
    /// Runs on every show, so a reopened popup always starts in eChange, prefilled with the current
    /// nickname and with no warning.
    /// </summary>
    protected override void OnEnable()
    {
        _state              = E_STATE.eChange;
        _inputScreenName.value = GlobalData.g_strNickName;
        _lblWarning.gameObject.SetActive(false);
    }

    public void OnClickOk()
    {
        switch( _state)
        {
            case E_STATE.eChange:
                {
                    string strScreenName = _inputScreenName.value;
                    // The check runs on a lowercased copy, so it ignores case: "MyGUEST" becomes
                    // "myguest", is rejected, and no request is sent.
                    string strLowScreenName = strScreenName.ToLower();
                    if (strLowScreenName.Contains("guest"))
                    {
                        //별명에 게스트는 들어갈 수 없음.
                        _lblWarning.gameObject.SetActive(true);
                        _lblWarning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_4");
                        return;
                    }

                    // Escapes the name so characters such as '&' or '=' cannot split the query
                    // string built below.
                    strScreenName       = WWW.EscapeURL(strScreenName);
                    string sParamString = string.Format("USN={0}&SiteKey={1}&ScreenName={2}", GlobalData.g_iMyUserNo, GlobalDefine.iSiteKey, strScreenName);
                    string strUrl       = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebreqAddressType_UserScreenNameChangeSet, sParamString);
                    // The success and failure callbacks are passed by method name, so renaming
                    // either method must be matched here.
                    DownManager.Add(EDownManagerType.API, strUrl, false, gameObject, "CBApiNickNameChange", "CBApiFailNickNameChange");
                }
                break;

            case E_STATE.eComplete:
                {
                    ClosePopup();
                }
                break;
        }
    }

    void CBApiFailNickNameChange()
    {
    }

    void CBApiNickNameChange(CDownManagerItem item)
    {
        string sDownStr             = item.objDownloaded as string;
        Debug.LogFormat("CBApiNickNameChange => {0}", sDownStr);
        // If the reply cannot be parsed, the method returns without changing the state or the
        // warning.
        JSONNode node               = JSONNode.Parse(sDownStr);
        if (node == null)
        {
            return;
        }

        int nRetCode = node["ReturnCode"].AsInt;
        if(nRetCode == 0)
        {
            // Stores the raw field text, not the escaped string that was sent.
            GlobalData.g_strNickName = _inputScreenName.value;
            EventManager.Instance.OnEvtPut(EParam.Evt_ChangeNickName, null);

            _state              = E_STATE.eComplete;
            _lblResult.text     = StringPack.GetString( "STRING_POPUP_CHANGENAME2" );
            _lblWarning.gameObject.SetActive(false);
            ClosePopup();
        }
        else
        {
            _lblWarning.gameObject.SetActive(true);
            // Every nonzero code turns the warning red.
            _lblWarning.color = Color.red;
            switch( nRetCode )
            {
                // Codes 11 and 12 show the same message, and codes 13 and 14 share another one.
                case 11:
                    {
                        _lblWarning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_1");
                        return;
                    }
                case 12:
                    {
                        _lblWarning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_1");
                        return;
                    }

                case 13:
                    {
                        _lblWarning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_2");
                        return;
                    }
                case 14:
                    {
                        _lblWarning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_2");
                        return;
                    }
                case 15:
                    {
                        _lblWarning.text = StringPack.GetString("STRING_NOT_ENOUGH_CHIP");
                        return;
                    }
                case 16:
                    {
                        _lblWarning.text = StringPack.GetString("STRING_SIGNIN_NICKNAME_ERROR_3");

                        return;
                    }
                default:
                    {
                        // Unlisted codes are put into a generic template, so code 99 fills the
                        // template's {0} with 99.
                        string showStr = string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), nRetCode);
                        _lblWarning.text = showStr;
                        return;
                    }
            }
        }
    }
}
