/*
 * Drives a table-info popup with two tabs: channel details for one table option and a paged image
 * guide. SetTableInfo looks up the option one frame later and fills the blind, buy-in, minimum and
 * table-count labels. The guide uses two texture objects that take turns: MovingPage swaps them,
 * loads the new page's image into the incoming one and tweens both sideways. _isAnimation blocks
 * further navigation until OnFinishedAnimation runs. The page dots, the forward and next buttons
 * and horizontal drags all lead to MovingPage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TableInfoDetail : MonoBehaviour
{
    public enum eTYPE_TAB
    {
        eType_ChannelInfo,
        eType_HoldemGuide
    }

    /// <summary>
    /// Starts on the guide tab; OnPress ignores drags while the channel tab is shown.
    /// </summary>
    eTYPE_TAB _eTab_Type = eTYPE_TAB.eType_HoldemGuide;

    public GameObject _trChannelInfo;
    public GameObject _trHoldemGuide;

    public UIToggle _tglChannel;
    public UIToggle _tglGuide;

    public UISprite _sprGameKind;
    public UISprite _sprImg;
    public UILabel _lblBlind;
    public UILabel _lblDefault;
    public UILabel _lblMin;
    public UILabel _lblEnterTableCnt;

    public UIAtlas _atlasHoldem;
    public UIAtlas _atlasOmaha;

    int _iOptionNo;

    /// <summary>
    /// One guide image per page; its length sets both the number of page dots and the last valid
    /// page index.
    /// </summary>
    public Texture2D[] _listHoldemTex = new Texture2D[5];
    public GameObject _objTexture0;
    public GameObject _objTexture1;
    public UISprite _sprSubject;

    GameObject _objCurTexture;
    public int _iCurPage = 0;
    public int _iCurPageHoldem = 0;
    /// <summary>
    /// True while a page slide is under way; every navigation handler returns early while it is
    /// set.
    /// </summary>
    bool _isAnimation;

    List<GameObject> _listPage = new List<GameObject>();
    public GameObject _trPage;
    public GameObject _refPage;

    void InitTableInfo()
    {        
    }

    public void SetTableInfo(int optionNo)
    {
        InitTableInfo();

        _iOptionNo = optionNo;

        StartCoroutine("IESetDetail");
    }

    /// <summary>
    /// SetTableInfo starts this coroutine; it only returns early if the options or option
    /// number cannot be found.
    /// </summary>
    IEnumerator IESetDetail()
    {
        // Waits one frame before reading data, so the labels are filled on the frame after
        // SetTableInfo.
        yield return null;

        TableOptions tableOptions = (TableOptions)DataHelper.Instance().Find<TableOptions>();
        if (tableOptions == null)
            yield break;

        TableOption _optionData = tableOptions.Find((uint)_iOptionNo);
        if (_optionData == null)
            yield break;

        long lBuyIn = GameManager.Instance.GetDefaultBuyin(_optionData.n64SeedMoney, _optionData.bSINo);

        int nTableCnt = 0;
        nTableCnt = _optionData.nUsableTableCnt;

        // Shows the seed money and twice that amount; a seed of 100 shows 100 / 200.
        _lblBlind.text = string.Format(" - {0} / {1}", GameManager.Instance.ToStringMoney(_optionData.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT),
            GameManager.Instance.ToStringMoney(_optionData.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT));

        _lblDefault.text = string.Format(" - {0}", GameManager.Instance.ToStringMoney(lBuyIn, Define.eMoneyType.MONEY_DEFAULT));
        // The minimum is 80 times the seed money (2 * 40), so a seed of 100 gives 8,000.
        _lblMin.text = string.Format(" - {0}", GameManager.Instance.ToStringMoney(_optionData.n64SeedMoney * 2 * 40, Define.eMoneyType.MONEY_DEFAULT));
        _lblEnterTableCnt.text = string.Format(StringPack.GetString("LOBBY_TABLE_INFO_CNT"), nTableCnt);

        // bSINo values 1 and 15 take the holdem atlas and the title01 sprite; any other value
        // takes the omaha atlas and title02.
        if (_optionData.bSINo == 1)
        {
            _sprGameKind.spriteName = "channelinfo_title01";
            _sprImg.atlas = _atlasHoldem;
        }
        else if (_optionData.bSINo == 15)
        {
            _sprGameKind.spriteName = "channelinfo_title01";
            _sprImg.atlas = _atlasHoldem;
        }
        else
        {
            _sprGameKind.spriteName = "channelinfo_title02";
            _sprImg.atlas = _atlasOmaha;
        }
    }

    public void OnClickTab()
    {
        // Acts only for the toggle being turned on; a toggle turning off does nothing here.
        if (UIToggle.current.value == true)
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

            // The tab is chosen by the toggle's GameObject name, so any object not named
            // btnChannelInfo opens the guide tab.
            if (UIToggle.current.gameObject.name.Equals("btnChannelInfo"))
            {
                ChangeTabType(eTYPE_TAB.eType_ChannelInfo);
            }
            else
            {
                ChangeTabType(eTYPE_TAB.eType_HoldemGuide);
            }
        }
    }

    void ChangeTabType(eTYPE_TAB newType)
    {
        eTYPE_TAB oldType = _eTab_Type;

        _eTab_Type = newType;

        if (_eTab_Type == eTYPE_TAB.eType_ChannelInfo)
        {
            _trChannelInfo.SetActive(true);
            _trHoldemGuide.SetActive(false);
        }
        else
        {
            _trChannelInfo.SetActive(false);
            _trHoldemGuide.SetActive(true);
        }
    }

    void Start()
    {
        _objCurTexture = _objTexture0;

        SetPage(_listHoldemTex.Length);
        SetCurrentPage(_iCurPageHoldem);

        StartCoroutine("IEGuideOneTextureDownLoad");
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);

        return;
    }

    public void OnClickTabHoldem()
    {
        Debug.Log("OnClickTabHoldem");

        if (_isAnimation == true)
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        SetPage(_listHoldemTex.Length);
        SetCurrentPage(_iCurPageHoldem);

        StartCoroutine("IEGuideOneTextureDownLoad");
    }

    public void OnClickForward()
    {
        Debug.Log("OnClickForward");

        if (_isAnimation == true)
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        int iOldPage = 0;
        // The post-decrement keeps the old page for the slide. At page 0 both values stay 0, and
        // MovingPage returns without moving.
        iOldPage = _iCurPageHoldem--;

        if (_iCurPageHoldem <= 0)
        {
            _iCurPageHoldem = 0;
        }

        MovingPage(iOldPage, _iCurPageHoldem);
    }

    public void OnClickNext()
    {
        Debug.Log("OnClickNext");

        if (_isAnimation == true)
            return;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        int iOldPage = 0;
        // With 5 images on page 4, the index goes to 5 and is clamped back to 4. Old and new pages
        // then match, and nothing slides.
        iOldPage = _iCurPageHoldem++;

        if (_iCurPageHoldem >= _listHoldemTex.Length)
        {
            _iCurPageHoldem = _listHoldemTex.Length - 1;
        }

        MovingPage(iOldPage, _iCurPageHoldem);

    }

    public void OnClickPage()
    {
        if (_isAnimation == true)
            return;

        // SetPage names each dot after its index, so the clicked dot's name is the page to show.
        int iNewPage = int.Parse(UIEventTrigger.current.name);

        int iOldPage = 0;
        iOldPage = _iCurPageHoldem;

        _iCurPageHoldem = iNewPage;

        MovingPage(iOldPage, _iCurPageHoldem);
    }

    void MovingPage(int iOldPage, int iNewPage)
    {
        Debug.Log("MovingPage OldPage:" + iOldPage + " NewPage:" + iNewPage);

        if (iOldPage == iNewPage)
            return;

        Texture2D textureNew = _listHoldemTex[iNewPage];

        GameObject objOld = null;

        if (_objTexture0 == _objCurTexture)
            objOld = _objTexture0;
        else
            objOld = _objTexture1;

        GameObject objNew = null;

        if (_objTexture0 == _objCurTexture)
            objNew = _objTexture1;
        else
            objNew = _objTexture0;

        // _objCurTexture must switch before the load coroutine starts so that the new page's image
        // goes into the incoming object.
        _objCurTexture = objNew;

        // The coroutine runs to its end at once and clears _isAnimation, so the lock has to be set
        // after this call.
        StartCoroutine("IEGuideOneTextureDownLoad");

        _isAnimation = true;

        // Going back slides the old image right to x 800 and brings the new one in from -800;
        // going forward mirrors this.
        if (iOldPage > iNewPage)
        {
            TweenPosition tpOld = objOld.GetComponent<TweenPosition>();

            tpOld.enabled = true;

            tpOld.from = new Vector3(0, 9, 0);
            tpOld.to = new Vector3(800, 9, 0);

            tpOld.ResetToBeginning();

            TweenPosition tpNew = objNew.GetComponent<TweenPosition>();

            tpNew.enabled = true;

            tpNew.from = new Vector3(-800, 9, 0);
            tpNew.to = new Vector3(0, 9, 0);

            tpNew.ResetToBeginning();
        }
        else
        {
            TweenPosition tpOld = objOld.GetComponent<TweenPosition>();

            tpOld.enabled = true;

            tpOld.from = new Vector3(0, 9, 0);
            tpOld.to = new Vector3(-800, 9, 0);

            tpOld.ResetToBeginning();

            TweenPosition tpNew = objNew.GetComponent<TweenPosition>();

            tpNew.enabled = true;

            tpNew.from = new Vector3(800, 9, 0);
            tpNew.to = new Vector3(0, 9, 0);

            tpNew.ResetToBeginning();
        }

        SetCurrentPage(iNewPage);
    }

    /// <summary>
    /// Clears the lock set in MovingPage; until this runs, the navigation handlers do nothing.
    /// </summary>
    public void OnFinishedAnimation()
    {
        _isAnimation = false;
    }

    void SetPage(int iMaxPage)
    {
        if (iMaxPage <= 0)
            return;

        // Destroys the earlier dots first, because both Start and OnClickTabHoldem rebuild them.
        foreach (GameObject go in _listPage)
        {
            Destroy(go);
        }

        _listPage.Clear();

        int iStartPos;

        // Centres the dots 50 apart around x 0: with 5 pages the start is -100, and the dots sit
        // at -100, -50, 0, 50 and 100.
        iStartPos = (iMaxPage - 1) * -25;

        for (int i = 0; i < iMaxPage; ++i)
        {
            GameObject go = NGUITools.AddChild(_trPage, _refPage);

            EventDelegate.Add(go.GetComponent<UIEventTrigger>().onClick, OnClickPage);

            go.name = i.ToString();
            go.transform.localPosition = new Vector3(iStartPos + 50 * i, 0, 0);

            _listPage.Add(go);
        }
    }

    void SetCurrentPage(int iCurPage)
    {
        int iLoop = 0;

        foreach (GameObject go in _listPage)
        {
            // Only the dot at position iCurPage in _listPage gets pagemark02; the others get
            // pagemark01.
            if(iLoop == iCurPage)
                go.GetComponent<UISprite>().spriteName = "pagemark02";
            else
                go.GetComponent<UISprite>().spriteName = "pagemark01";

            iLoop++;
        }
    }

    IEnumerator IEGuideOneTextureDownLoad()
    {
        // Clears the texture first, so a page whose image slot is null shows nothing.
        _objCurTexture.GetComponent<UITexture>().mainTexture = null;

        _isAnimation = true;
        Texture2D[] listTex;
        int iCurPage;

        listTex = _listHoldemTex;
        iCurPage = _iCurPageHoldem;

        // Page indices start at zero while the title sprites start at 01, so page 0 uses
        // learnholdem_title01.
        _sprSubject.spriteName = string.Format("learnholdem_title0{0}", iCurPage + 1);

        if (listTex[iCurPage] != null)
        {
            Debug.Log("IEGuideOneTextureDownLoad Img");

            _objCurTexture.GetComponent<UITexture>().mainTexture = listTex[iCurPage];
        }

        _isAnimation = false;

        yield break;
    }

    int iMoveDragX;
    void OnPress(bool isDown)
    {
        if (_eTab_Type == eTYPE_TAB.eType_ChannelInfo)
            return;

        if (isDown == true)
        {
            iMoveDragX = 0;
            return;
        }

        // A release after dragging more than 100 units right goes back a page, and more than 100
        // left goes forward; shorter drags are ignored.
        if (Mathf.Abs(this.iMoveDragX) > 100)
        {
            if (iMoveDragX > 0)
            {
                OnClickForward();
            }
            else
            {
                OnClickNext();
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Adds up horizontal movement between press and release; OnPress resets it on each press.
        iMoveDragX += (int)delta.x;
    }
}
