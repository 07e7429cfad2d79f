/*
 * A row in a scrolling list that shows either one ring-game table option or one tournament. The
 * setter that was called decides which. SetItemRingGame or SetItemTourn fills the labels and
 * records the kind in bItemKind, and Select and UnSelect then read that kind to decide whether the
 * flow animation runs. Clicks go out by SendMessage to the object stored by SetEventObject, so
 * SetEventObject has to be called before the row can be clicked.
 */
using UnityEngine;

public class AddTableItem : cUIScrollListBase
{
    public UISprite _sprBG;

    public GameObject _objRingGame;
	public UILabel _lblChannel;
    public UILabel _lblStakes;

    public FlowObject _foFlow;
	public UILabel _lblTime0;
	public UILabel _lblBuyin0;
	public UILabel _lblGuaranteed0;

	public UILabel _lblTime1;
	public UILabel _lblBuyin1;
	public UILabel _lblGuaranteed1;
	
    protected GameObject _goEventObject;

    /// <summary>
    /// Only the value 1 makes Select and UnSelect start or stop the flow animation.
    /// </summary>
    protected byte bItemKind;        // 0:원게임, 1:토너
	protected ushort _wOptionNo;

	protected ushort _wTableNo;
	protected byte _bSINo;
	protected byte _bMAxSeat;
	protected byte _bParticipated;
	
	public ushort OptionNo
	{
		get{return _wOptionNo;}
	}
	public ushort TableNo
	{
		get{return _wTableNo;}
	}
	public byte SINo
	{
		get{return _bSINo;}
	}
	public byte Participated
	{
		get{return _bParticipated;}
	}

    void Start()
    {
    }

    public void SetEventObject(GameObject obj)
    {
        this._goEventObject = obj;
    }

    public void OnClickItem()
    {
        // DontRequireReceiver means no error is raised if the target lacks the method. Passing
        // this row's GameObject lets the receiver find which row was clicked.
        _goEventObject.SendMessage("OnClickItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
    }

	public void OnDoubleClickItem()
	{
		_goEventObject.SendMessage("OnDoubleClickItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
	}

    public void UnSelect()
    {
        // An alpha of 0 hides the highlight background. Tournament rows also stop their flow
        // animation.
        _sprBG.color = new Color(1f, 1f, 1f, 0f);
        if (bItemKind == 1) _foFlow.StopAnimation();
    }

    public void Select()
    {
        _sprBG.color = new Color(0.207f, 0.207f, 0.21f, 1f);
        if (bItemKind == 1) _foFlow.PlayAnimation();
    }

	public void SetItemRingGame(MS_TableOption obj)
    {
        bItemKind = 0;
		
		_objRingGame.SetActive(true);
		
		_wOptionNo = obj.wTableOptionNo;

        _lblStakes.enabled = true;
		// Stakes are shown as the seed and double the seed. For example, a seed of 100 gives "100
		// / 200", each side formatted by ToStringMoney.
		_lblStakes.text = string.Format("{0} / {1}",
            GameManager.Instance.ToStringMoney(obj.n64SeedMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true),
			GameManager.Instance.ToStringMoney(obj.n64SeedMoney * 2, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
    }

	public void SetItemTourn(TournamentInfo obj)
	{
		bItemKind = 1;

		_bParticipated = obj.info.bParticipated;

		_foFlow.gameObject.SetActive(true);

		_lblTime0.enabled = true;
		_lblBuyin0.enabled = true;
		_lblGuaranteed0.enabled = true;

		_lblTime1.enabled = true;
		_lblBuyin1.enabled = true;
		_lblGuaranteed1.enabled = true;


        // The tournament number is kept as a ushort, so only its low 16 bits survive, and this
        // value is what the popup later sends in the info request.
        _wTableNo = (ushort)obj.info.nTournamentNo;

		MS_T_TourInfo info = obj.info;
		// tStartTime is read as Unix seconds from the 1970 UTC epoch.
		int unixtime = (int)info.tStartTime;
		// unixtime -> DateTime
		System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		dt = dt.AddSeconds( unixtime );
		System.DateTime utc = System.DateTime.UtcNow;
		// The difference is positive while the start is still in the future. The log below prints
		// only the seconds part of it, not the total.
		long diff = dt.Ticks - utc.Ticks;
		System.TimeSpan ts = new System.TimeSpan(diff);
		Debug.Log("AddTableItem::SetItemTourn Seconds" + ts.Seconds + " bParticipated:" + _bParticipated);
		// There are three cases: already started, under an hour away, or later. For example, a
		// start 45 minutes away gives TotalMinutes 45 and shows 45 through the minute format
		// string.
		if ( ts.TotalSeconds <= 0)
		{
			// Once started, a participant sees the playing text and everyone else sees the
			// late-registration text.
			if( _bParticipated > 0)
			{
				_lblTime0.text = StringPack.GetString("LOBBY_TOURNALIST_PLAYING");
				_lblTime1.text = StringPack.GetString("LOBBY_TOURNALIST_PLAYING");
			}
			else
			{
				_lblTime0.text = StringPack.GetString("LOBBY_TOURNALIST_LATE_REG");
				_lblTime1.text = StringPack.GetString("LOBBY_TOURNALIST_LATE_REG");
			}
		}
		else if( ts.TotalMinutes < 60)
		{
			_lblTime0.text = string.Format(StringPack.GetString("LOBBY_TOURNALIST_TIME_MIN"), ts.Minutes);
			_lblTime1.text = string.Format(StringPack.GetString("LOBBY_TOURNALIST_TIME_MIN"), ts.Minutes);
		}
		else
		{
			// Starts an hour or more away show local time, such as "03/14(Fri) 20:00".
			System.DateTime sTime = dt.ToLocalTime();
			_lblTime0.text = sTime.ToString("MM/dd(ddd) HH:mm");
			_lblTime1.text = sTime.ToString("MM/dd(ddd) HH:mm");
		}
		
		// The buy-in shown is the buy-in plus the fee.
		_lblBuyin0.text = GameManager.Instance.ToStringMoney((info.dwBuyin + info.dwFee), Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		_lblBuyin1.text = GameManager.Instance.ToStringMoney((info.dwBuyin + info.dwFee), Define.eMoneyType.MONEY_DEFAULT, true, false, true);
		
		_lblGuaranteed0.text = GameManager.Instance.ToStringTournament(obj.strName, Define.eMoneyType.MONEY_DEFAULT);
		_lblGuaranteed1.text = GameManager.Instance.ToStringTournament(obj.strName, Define.eMoneyType.MONEY_DEFAULT);

		// Only these two types change the label colour to orange (243,156,18). Other types keep
		// whatever colour the labels already had.
		if(obj.info.bTournamentType == 8 || obj.info.bTournamentType == 9)//TOURNAMENT_TYPE_STAR or TOURNAMENT_TYPE_PRO
		{
			Color clBuyInd = new Color(243f/(float)255, 156f/(float)255, 18f/(float)255, 1);
			_lblTime0.color = clBuyInd;
			_lblBuyin0.color = clBuyInd;
			_lblGuaranteed0.color = clBuyInd;

			_lblTime1.color = clBuyInd;
			_lblBuyin1.color = clBuyInd;
			_lblGuaranteed1.color = clBuyInd;
		}
	}
}
