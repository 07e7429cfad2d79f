/*
 * Lets the player report another user. A caller sets the target's user number and nickname, the
 * player picks a category from a slide-in list and types a description, and submitting posts these
 * with the reporter's number and login token to a web endpoint. Each enable resets the popup to
 * the main view. The chosen category is kept in _iType and the target in _iUsn between calls. The
 * server's reply arrives later through the two named callbacks, and only a success reply shows a
 * confirmation.
 */
using UnityEngine;

public class ReportPopup : PopupBase
{
    [SerializeField] private GameObject _goMainView;
    [SerializeField] private GameObject _goSubmitView;
    [SerializeField] private UIInput _inputNickName;
    [SerializeField] private UILabel _lblCategorize;
    [SerializeField] private UIInput _inputContents;

    [SerializeField] private GameObject _goCategorize;
    [SerializeField] private UIPanel _panelCategorize;
    /// <summary>
    /// Target user number set by SetUserInfo. Init does not reset it, so a reused popup keeps the
    /// previous target until SetUserInfo is called again.
    /// </summary>
    private int _iUsn;
    private bool _isShowCategorizeList;
    /// <summary>
    /// Report category stored as an int cast of Define.eReportCategory and set by
    /// OnClickCategorizeItem. Init does not reset it, so it stays at 0 or the last pick until a new
    /// item is chosen.
    /// </summary>
    private int _iType;
    protected override void Start()
    {
        Init();
        base.Start();
    }

    /// <summary>
    /// Init runs on every enable, so a reopened popup starts on the main view rather than the
    /// submit view. On the first activation Unity calls OnEnable before Start, so Init runs twice
    /// and repeats the same assignments.
    /// </summary>
    protected override void OnEnable()
    {
        Init();
        base.OnEnable();
    }

    private void Init()
    {
        _goMainView.SetActive(true);
        _goSubmitView.SetActive(false);
        // The hint shown while the contents field is empty comes from the string pack.
        _inputContents.defaultText = StringPack.GetString("STRING_REPORT_EXP");
    }

    public void SetUserInfo(int __iUsn, string __strNickName)
    {
        _iUsn = __iUsn;
        _inputNickName.value = __strNickName;
    }

    /// <summary>
    /// Slides the category list to local y 0 to show it or to y 230 to hide it, linearly over 0.2
    /// seconds. OnEndAni_Categorize is named as the completion callback and has an empty body.
    /// </summary>
    public void ShowCategorize(bool __isCategorize)
    {
        _isShowCategorizeList = __isCategorize;

        if (__isCategorize)
        {
            iTween.MoveTo(_goCategorize, iTween.Hash("y", 0, "time", 0.2f, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "OnEndAni_Categorize", "isLocal", true, "space", Space.Self));
        }
        else
        {
            iTween.MoveTo(_goCategorize, iTween.Hash("y", 230, "time", 0.2f, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "OnEndAni_Categorize", "isLocal", true, "space", Space.Self));
        }
    }

    public void OnClickCategorize()
    {
        ShowCategorize(true);
    }

    public void OnEndAni_Categorize()
    {
    }

    public void OnClickCategorizeItem()
    {
        // UIToggle.current is the toggle whose event is being handled, so this one handler serves
        // every item and tells them apart by GameObject name. A name not in the switch leaves the
        // label and _iType unchanged, but the list still closes.
        UIToggle current = UIToggle.current;
        Debug.Log("ReportPopup::OnClickCategorizeItem Name:" + current.gameObject.name);
        switch (current.gameObject.name)
        {
            case "item_Chat":
                {
                    _lblCategorize.text = StringPack.GetString("STRING_REPORT_CHAT");
                    _iType = (int)Define.eReportCategory.CHAT;
                } break;
            case "item_UserName":
                {
                    _lblCategorize.text = StringPack.GetString("STRING_REPORT_USERNAME");
                    _iType = (int)Define.eReportCategory.ID;
                } break;
            case "item_ProfilePictures":
                {
                    _lblCategorize.text = StringPack.GetString("STRING_REPORT_PICTURES");
                    _iType = (int)Define.eReportCategory.PHOTO;
                } break;
            case "item_Cheating":
                {
                    _lblCategorize.text = StringPack.GetString("STRING_REPORT_CHEATING");
                    _iType = (int)Define.eReportCategory.CHEATING;
                } break;
            case "item_Other":
                {
                    _lblCategorize.text = StringPack.GetString("STRING_REPORT_OTHER");
                    _iType = (int)Define.eReportCategory.ETC;
                } break;
        }
        ShowCategorize(false);
    }

    public void OnChangeContents()
    {
    }

    public void OnClickSubmit()
    {
        // serverInfo is always sent as the LIVE value.
        int iServerType = (int)Define.eServerGameType.LIVE;
        int iMyUsn = GlobalData.g_iMyUserNo;
        int iTargetUsn = _iUsn;
        Debug.Log("ReportPopup::OnClickSubmit iServerType:" + iServerType + " iMyUsn:" + iMyUsn + " iTargetUsn:" + iTargetUsn);

        // Server call
        string szSvcUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_BadUserReport);

        // The reporter is identified by its own user number plus its login token, and the target
        // by _iUsn from SetUserInfo.
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("plaintiffUsn", iMyUsn);
        wwwForm.AddField("plaintiffLoginToken", GlobalData.GetDBLoginInfo().szLoginToken);
        wwwForm.AddField("defendantUsn", iTargetUsn);
        wwwForm.AddField("reportType", _iType);
        wwwForm.AddField("reportComment", _inputContents.value);
        wwwForm.AddField("serverInfo", iServerType);

        // The request is queued and the popup closes at once without waiting. The reply goes to
        // CBApiReport or CBApiFailReport, which are passed by name with this gameObject as the
        // target.
        DownManager.Add(EDownManagerType.API, szSvcUrl, wwwForm, false, gameObject, "CBApiReport", "CBApiFailReport");
        ClosePopup();
    }

    void CBApiReport(CDownManagerItem item)
    {
        string jsonResult = item.objDownloaded as string;
        Debug.Log("CBApiReport =>" + jsonResult);
        // If Parse yields null, nothing is shown. Only a proc_stat equal to SUCCESS opens the
        // completion popup, and any other status shows nothing.
        SimpleJSON.JSONNode jsonInfo = SimpleJSON.JSONNode.Parse(jsonResult);

        if (jsonInfo == null)
            return;

        if (jsonInfo["proc_stat"].AsInt == (int)Define.eServerError.SUCCESS)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STRING_REPORT_COMPLETE"), null, 30);
        }
    }

    void CBApiFailReport(CDownManagerItem item)
    {
        // A failed request is only logged, and the player gets no message.
        string jsonResult = item.objDownloaded as string;
        Debug.Log("CBApiFailReport =>" + jsonResult);
    }
}
