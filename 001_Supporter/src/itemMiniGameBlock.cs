/*
 * Drives one block on a mini-game track. InitUI, called on every enable, finds the child widgets
 * by path. SetItem then shows a plain or prize block, a distance sign on multiples of 100 and a
 * closed gift box when a total-distance prize exists. SetPress sinks or raises the block and
 * starts the gift box opening. The Dir* methods chain animated clones through DirectionManager
 * callbacks. Each chain ends by posting Evt_Api_GamePlayReady to ObserverMiniGame, so the game
 * continues only after the effects finish.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class itemMiniGameBlock : MonoBehaviour
{
	//일일이 찾지 않고 해당 함수호출로 검색, 할당 적용

	GameObject	_objBlock;
	UISprite	_sprBlockBG;
	UILabel		_lblBlockName;
	UILabel		_lblDistance;

	GameObject	_objSign;
	UILabel		_lblSignName;

	GameObject	_objBox;
	Spine.Unity.SkeletonAnimation	_aniBox;

    public GameObject pf_Eventgame1_BoxOpen;

	/// <summary>
	/// These three fields are set only by SetItem with a non-null info. The prize and animation
	/// methods read them afterwards.
	/// </summary>
	API_MiniGame_BasicInfo_Res.Distance_Prize       _info;
    API_MiniGame_BasicInfo_Res.TotalDistance_Prize  _finishInfo;
    int                                             m_TotalDistance;
	/// <summary>
	/// Pressed state, so SetPress acts only when this value changes.
	/// </summary>
	bool _isOn	= false;
	/// <summary>
	/// Shared duration for item-label moves and for the ready delay in IEDealyGamePlayReady.
	/// </summary>
	const float	DIR_TIME = 0.4f;

	/// <summary>
	/// Reads _info directly, so it needs a block that got a non-null info. ITEM_COUNT instead
	/// returns 0 when there is none.
	/// </summary>
	public int Distance { get { return _info.Distance; } }
	public long ITEM_COUNT { get { return _info == null ? 0 : _info.ItemCount; } }

	/// <summary>
	/// The lookups use paths relative to this transform, so renaming these child objects breaks the
	/// references.
	/// </summary>
	public void InitUI()
	{
		Util.SafeFindGameObject (ref _objBlock, this.transform, "trBlock");       //아이템 배경
		Util.SafeFindComponent<UISprite> (ref _sprBlockBG, this.transform, "trBlock/sprDefaultBG");
        Util.SafeFindComponent<UILabel>(ref _lblBlockName, this.transform, "trBlock/lblName");
        Util.SafeFindComponent<UILabel>(ref _lblDistance, this.transform, "trBlock/lblDistance");

        Util.SafeFindGameObject(ref _objSign, this.transform, "trSign");            //배경
        Util.SafeFindComponent<UILabel>(ref _lblSignName, this.transform, "trSign/lblSign");

        Util.SafeFindGameObject(ref _objBox, this.transform, "trBox");              //아이템 보상 상자
        Util.SafeFindComponent<Spine.Unity.SkeletonAnimation>(ref _aniBox, this.transform, "trBox/aniBox");
	}

    private void OnEnable()
    {
        InitUI();
    }

    // Use this for initialization
    void Start ()
    {

	}
	
	public void SetMeter(int iMeter)
	{
        // Writes only the label text; the sign stays hidden unless Sign_CheckShow activates it.
        _lblSignName.text = string.Format("{0}", iMeter);
    }
    public void SetItem(API_MiniGame_BasicInfo_Res.Distance_Prize info, API_MiniGame_BasicInfo_Res.TotalDistance_Prize totalInfo, int totalDistance)
    {
        // The sign, box and distance label are reset first, so a reused block does not keep the
        // previous item's visuals.
        _objSign.SetActive(false);
        _objBox.SetActive(false);
        _lblDistance.text = "";

        if (info == null)
        { 
            _sprBlockBG.spriteName = "mini_block_basic";
            _lblBlockName.text = "";
        }
        else
        {
            _info       = info;
            _finishInfo = totalInfo;
            m_TotalDistance = totalDistance;

            GiftBox_SetInitItem();
            Sign_CheckShow();

            if (info.ItemType == 0)
            {
                _sprBlockBG.spriteName = "mini_block_basic";
                _lblBlockName.text = "";
            }
            else
            {
                SetItemInfo();
            }
        }
    }
    void Sign_CheckShow()
    {
        // A sign shows only for positive multiples of 100. A total of 300 shows the sign with 300,
        // while 250 and 0 do not.
        if ( m_TotalDistance > 0 && (m_TotalDistance % 100 == 0))
        {
            _objSign.SetActive(true);

            _lblSignName.text = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD6"), m_TotalDistance);
        }
    }
    void GiftBox_SetInitItem()
    {
        // A closed gift box shows only when a total-distance prize is attached. The box colour
        // comes from that prize's DistanceColor.
        if (_finishInfo != null)
        {
            _objBox.SetActive(true);
            GiftBox_SetAnimation(_finishInfo.DistanceColor, false);
        }
    }
    void GiftBox_SetAnimation(int iType, bool isOpen)
    {
        // The animation name comes from the type, so 2 gives "box02". With isOpen set, the opening
        // effect also starts.
        string aniName = string.Format("box0{0}", iType);
        _aniBox.loop            = true;
        _aniBox.timeScale       = 0.9f;
        _aniBox.AnimationName   = aniName;

        if (isOpen)
        {
            AddGiftBoxOpen(aniName);
        }
    }
    void SetItemInfo()
    {
        string strItemType      = string.Empty;
        string strItemName      = string.Empty;

        // Types 1 to 3 map to chip, ticket and card. Chip and ticket counts go through
        // ToStringMoney, while the card count is shown raw. Any other type leaves both strings
        // empty.
        switch (_info.ItemType)
        {
            case 1:
                {
                    strItemType = "chip";
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD7"), GameManager.Instance.ToStringMoney( _info.ItemCount));
                }
                break;

            case 2:
                {
                    strItemType = "ticket";
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD8"), GameManager.Instance.ToStringMoney( _info.ItemCount));
                }
                break;

            case 3:
                {
                    strItemType = "card";
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), _info.ItemCount);
                }
                break;
        }

        // Any colour other than 1 gives "01". ItemType 2 with colour 1 builds
        // "mini_block_ticket02", and with colour 2 builds "mini_block_ticket01".
        string strType  = _info.DistanceColor == 1 ? "02" : "01";   //1-blue / 2-red
        string bg_Type   = string.Format("mini_block_{0}{1}", strItemType, strType );

        _sprBlockBG.spriteName  = bg_Type;
        _lblBlockName.text      = strItemName;
    }
    void GetPrize()
    {
        // Only a block with a total-distance prize plays the win sound and opens its box.
        if (_finishInfo != null)
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_TREASUREBOX_WIN, 0, 0.0f);
            GiftBox_SetAnimation(_finishInfo.DistanceColor, true);
        }
    }
    public bool IsInArea()
	{
		return false;
	}
	public void SetPress(bool isOn, bool isInit = false)
	{
		// Acts only on a change of state. The block moves to local y -95 when pressed or -80 when
		// released, over 0.25 s.
		if( _isOn != isOn )
		{
			int a_iYValue = isOn ? -95 : -80;

            iTween.MoveTo(_objBlock, iTween.Hash("y", a_iYValue, "time", 0.25f, "delay", 0, "easeType",iTween.EaseType.linear, "isLocal", true, "space", Space.Self));
            _isOn = isOn;

            if( _isOn )
            {
                // A press normally opens the prize. With isInit set, the box is just hidden with
                // no effect. A release never brings the box back.
                if (isInit == false)
                {
                    GetPrize();
                }
                else
                {
                    _objBox.SetActive(false);
                }
            }
        }
    }

    //ObserverMiniGame 에서 호출 함
    public bool CheckDistance()
    {
        // True only when this block has info and its distance equals the player's current
        // distance.
        return (_info != null && _info.Distance == ClassSingleton<ObserverMiniGame>.Instance.userInfo.NowDistance);
    }

    void AddGiftBoxOpen( string aniName)
    {
        _objBox.SetActive(false);

        string strItemName = "";
        string strIconName = "";

        switch( _finishInfo.ItemType )
        {
            case 1:
                {
                    strIconName = "mini_info_item01";
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD7"), GameManager.Instance.ToStringMoney( _finishInfo.ItemCount) );
                }
                break;

            case 2:
                {
                    strIconName = "inbox_item_003";
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD8"), GameManager.Instance.ToStringMoney( _finishInfo.ItemCount));
                }
                break;

            case 3:
                {
                    strIconName = Define.CARD_PACK_BACK_NAME;
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), _finishInfo.ItemCount);
                }
                break;
        }

        // DirGetItem splits this string on commas into name, icon and animation name, in that
        // order.
        string sParam = string.Format("{0},{1},{2}", strItemName, strIconName, aniName);
        Vector3 _originPos = DirectionManager.Instance.GetCalculatePos(base.gameObject);
        GameObject cloneObj = DirectionManager.Instance.CreateCloneObject(this.pf_Eventgame1_BoxOpen, _originPos, false);
        // The box-open prefab clone is placed at the block's position and scaled up 350 times.
        cloneObj.transform.localScale = Vector3.one * 350.0f;

        DirectionManager.Instance.Move(cloneObj, _originPos, 1.0f, 0.0f, new PassParam(true), null, iTween.EaseType.linear);
        // isGiftBox is true, so DirGetItem leaves the block background as it is.
        DirGetItem(sParam, true);
    }
    void AddPressBlock()
    {
        // The block is cleared to the plain look before its item label flies off.
        _sprBlockBG.spriteName  = "mini_block_basic";
        _lblBlockName.text      = "";

        string strItemName      = "";
        string strIconName      = "";

        switch (_info.ItemType)
        {
            case 1:
            {
                strIconName = "mini_info_item01";
                strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD7"), GameManager.Instance.ToStringMoney(_info.ItemCount));
            }
            break;

            case 2:
            {
                strIconName = "inbox_item_003";
                strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD8"), GameManager.Instance.ToStringMoney( _info.ItemCount));
            }
            break;

            case 3:
            {
                strIconName = Define.CARD_PACK_BACK_NAME;
                strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), _info.ItemCount);
            }
            break;
        }

        string sParam = string.Format("{0},{1},{2}", strItemName, strIconName, "");
        DirGetItem(sParam);

        Vector3 _Pos = DirectionManager.Instance.GetCalculatePos(base.gameObject);
        // The box-open effect appears 50 units below the block, unlike the gift-box case, which
        // uses the block's own position.
        _Pos.y      -= 50.0f;
        GameObject cloneObj = DirectionManager.Instance.CreateCloneObject(this.pf_Eventgame1_BoxOpen, _Pos, false);
        cloneObj.transform.localScale = Vector3.one * 350.0f;

        DirectionManager.Instance.Move(cloneObj, _Pos, 1.0f, 0.0f, new PassParam(true), null, iTween.EaseType.linear);
    }

    void DirGiftBoxOpen(bool isOpen)
    {
        // A clone of the box arcs from its position to +50,+80 and then to +100,-20 over 0.5 s,
        // then hands off to CBDirStartPingPong. The original box stays hidden meanwhile.
        GameObject cloneObj         = DirectionManager.Instance.CreateCloneObject( _objBox, Vector3.zero, false );

        Vector3[] path              = new Vector3[3];
        path[0]                     = DirectionManager.Instance.GetCalculatePos( _objBox );
        path[1]                     = new Vector3( path[0].x+50.0f, path[0].y+80.0f, 0.0f);
        path[2]                     = new Vector3( path[0].x + 100.0f, path[0].y - 20.0f, 0.0f);

        PassParam callbackParam     = new PassParam(Define.NO_POSITION, "", false);
        DirectionManager.Instance.MovePath(cloneObj, path[0], path, 0.5f, 0.0f, callbackParam, new CallBackFunc(CBDirStartPingPong), iTween.EaseType.easeOutSine);

        // clone 박스 다시만들때까지 숨김
        _objBox.SetActive(false);
    }

    //박스를 여는 모션이 끝나고 상자가 흔들리는 모션 진행한다.
    public void CBDirStartPingPong( PassParam objParam)
    {
        // Punches the clone, moves it along a small arc and starts a looping swing to -35 degrees
        // on z. It then launches the prize label from 30 units above the start. This needs
        // _finishInfo to be set.
        Vector3[] path              = new Vector3[3];
        path[0]                     = objParam.m_StartPos;
        path[1]                     = new Vector3(path[0].x+10.0f, path[0].y+30.0f, 0.0f);
        path[2]                     = new Vector3(path[0].x+30.0f, path[0].y-20.0f, 0.0f);

        DirectionManager.Instance.Punch(objParam.m_Obj, 0.8f, 0.5f, 0.0f);
        DirectionManager.Instance.MovePath(objParam.m_Obj, path[0], path, 0.3f, 0.1f, new PassParam(true), null, iTween.EaseType.easeOutSine);
        DirectionManager.Instance.Rotation(objParam.m_Obj, Vector3.zero, new Vector3(0, 0, -35), 0.3f, 0.0f, null, null, UITweener.Style.Loop);

        Vector3 _vPos = objParam.m_StartPos;
        _vPos.y += 30.0f;

        DirItem( _finishInfo.ItemType, _finishInfo.ItemCount, _vPos, false);
    }

    void DirItem( int itemType, long itemCount, Vector3 startPos, bool isEvent = false)
    {
        string strItemName  = "";
        string strIconName  = "";

        switch (itemType)
        {
            case 1:
            {
                strIconName = "mini_info_item01";
                strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD7"), GameManager.Instance.ToStringMoney(itemCount));
            }
            break;

            case 2:
            {
                strIconName = "inbox_item_003";
                strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD8"), GameManager.Instance.ToStringMoney(itemCount));
            }
            break;

            case 3:
            {
                    strIconName = Define.CARD_PACK_BACK_NAME;
                    strItemName = string.Format(StringPack.GetString("STRING_EVENTGAME1_MAIN_REWARD9"), itemCount);
            }
            break;
        }

        // The callback parameter is passed to CBDirEndItem, which reads its m_StartPos and m_Obj.
        PassParam callbackParam     = new PassParam(Define.NO_POSITION, "", false);

        GameObject cloneObj         = DirectionManager.Instance.CreateDirObject( DirectionManager.DIR_OBJECT_TYPE.MIX, Define.NO_POSITION, strItemName, strIconName, false);
        Vector3 endPos              = startPos;
        // The label moves 300 right and 60 up in DIR_TIME after 0.1 s. Meanwhile it scales from
        // 0.7 to 1.2 over 1.3 s and fades in from 0.1 to 1 over 0.3 s.
        endPos.x                   += 300.0f;
        endPos.y                   += 60.0f;
        DirectionManager.Instance.Move(cloneObj, startPos, endPos, DIR_TIME, 0.1f, callbackParam, new CallBackFunc(CBDirEndItem), iTween.EaseType.easeOutQuad);
        DirectionManager.Instance.Scale(cloneObj, Vector3.one*0.7f, Vector3.one*1.2f, 1.3f, 0.0f, null, null, iTween.EaseType.linear);
        DirectionManager.Instance.Alpha(cloneObj, 0.1f, 1.0f, 0.3f, 0.0f, null, null);

        // With isEvent set, the ready event is posted at once and does not wait for the animation.
        if( isEvent )
        {
            ClassSingleton<ObserverMiniGame>.Instance.ChangeEvent(MiniGame.eEvent.Evt_Api_GamePlayReady, false);
        }
    }
    public void CBDirEndItem( PassParam param)
    {
        // The label drifts up and to the left through three points over 0.5 s. It fades from 1 to
        // 0 over 1 s, starting after 0.3 s.
        Vector3[] path = new Vector3[4];
        path[0] = param.m_StartPos;
        path[1] = new Vector3(path[0].x + 100.0f, path[0].y + 40.0f, 0.0f);
        path[2] = new Vector3(path[0].x, path[0].y + 70.0f, 0.0f);
        path[3] = new Vector3(path[0].x - 100.0f, path[0].y + 100.0f, 0.0f);

        DirectionManager.Instance.MovePath(param.m_Obj, path[0], path, 0.5f, 0.1f, new PassParam(true), null, iTween.EaseType.easeInSine);
        DirectionManager.Instance.Alpha(param.m_Obj, 1.0f, 0.0f, 1.0f, 0.3f, null, null);
    }

    public void DirStartitemBlock( bool isGetItem)
    {
        // Both branches end by posting the ready event. The item path posts it through the label
        // chain that ends in DirProcessItem, and the empty path posts it after the DIR_TIME delay.
        if(isGetItem)
        {
            AddPressBlock();
        }
        else
        {
            // The delay coroutine is restarted by name, so repeated calls post the event once per
            // last call rather than stacking.
            StopCoroutine("IEDealyGamePlayReady");
            StartCoroutine("IEDealyGamePlayReady");
        }
    }
    void DirGetItem(string param, bool isGiftBox = false)
    {
        Vector3 _origin_pos = DirectionManager.Instance.GetCalculatePos(this.gameObject);
        // Needs three comma-separated fields. Both callers build exactly name, icon and animation
        // name.
        string[] arr        = param.Split(',');
        string sItemName    = arr[0];
        string sIconName    = arr[1];
        string sAniName     = arr[2];

        if (isGiftBox == false)
        {
            _sprBlockBG.spriteName  = "mini_block_basic";
            _lblBlockName.text      = "";
        }

        PassParam callbackParam = new PassParam(Define.NO_POSITION, "", false);

        GameObject cloneObj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, sItemName, sIconName, false);
        Vector3 _end_pos    = _origin_pos;
        _end_pos.y          += 90.0f;
        // The label starts 100 units below the block and ends 90 above it, so it rises 190 units
        // in DIR_TIME.
        _origin_pos.y       -= 100.0f;

        DirectionManager.Instance.Move(cloneObj, _origin_pos, _end_pos, DIR_TIME, 0.1f, callbackParam, new CallBackFunc(CBDirEndGetItem), iTween.EaseType.linear);
    }
    public void CBDirEndGetItem( PassParam param)
    {
        Vector3[] path = new Vector3[3];
        path[0] = param.m_StartPos;
        path[1] = new Vector3(path[0].x, path[0].y, 0.0f);
        // path[1] equals the start, so the label then slides 300 left and 50 up. It fades out over
        // 1 s after a 0.8 s delay, and the end callback, DirProcessItem, posts the ready event.
        path[2] = new Vector3(path[0].x - 300.0f, path[0].y + 50.0f, 0.0f);

        DirectionManager.Instance.MovePath(param.m_Obj, path[0], path, DIR_TIME, 0.1f, new PassParam(true), new CallBackFunc(DirProcessItem), iTween.EaseType.easeInSine);
        DirectionManager.Instance.Alpha(param.m_Obj, 1.0f, 0.0f, 1.0f, 0.8f, null, null);
    }
    public void DirProcessItem( PassParam param)
    {
        ClassSingleton<ObserverMiniGame>.Instance.ChangeEvent(MiniGame.eEvent.Evt_Api_GamePlayReady, false);
    }

    public IEnumerator IEDealyGamePlayReady()
    {
        // Waits DIR_TIME, 0.4 s, through a cached wait object before posting the ready event.
        yield return YieldCache.WaitForSeconds(DIR_TIME);
        ClassSingleton<ObserverMiniGame>.Instance.ChangeEvent(MiniGame.eEvent.Evt_Api_GamePlayReady, false);
    }
}
