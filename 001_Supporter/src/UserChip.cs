/*
 * Keeps the poker table's chip display in step with server events: per-seat bet chips and their
 * move animations, the dealer button, the pots, and a dealer-tip chip per seat. InitChips must run
 * before the other calls, because it sets the seat count, game kind and pot set, and builds the
 * per-seat lists that the events index by server seat number. InitDealerTipChips reads the same
 * seat count and pots, so it comes after InitChips. On screen, seats are rotated by one shared
 * formula that puts the local player's seat at the layout's center index. Bets build up per seat
 * through AddBetting, MovePot sends them to the meeting point, and MoveToWinner sends pot shares
 * out to players.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserChip : MonoBehaviour
{
    /// <summary>
    /// Fetched again on each updateDealerChip from the open scene, and used only there.
    /// </summary>
    GameSceneManager gsm = null;
    /// <summary>
    /// Stays Vector3.zero until updateDealerChip fills it from the current game's dealer position;
    /// EvtBetChip_MovePot2 reads it as the animation target.
    /// </summary>
    Vector3 _DealerPos = Vector3.zero;
    Vector3 _SenderPos = Vector3.zero;

    public GameObject _refBetDealerTipChip;
    public GameObject _refBetDealerTipAni;
    /// <summary>
    /// Tip chips, tip animations and tip anchors, one per server seat, where index i is server seat
    /// i; InitDealerTipChips rebuilds them.
    /// </summary>
    List<BetDealerTipChip> _listBetDealerTipChip = new List<BetDealerTipChip>();
    List<BetDealerTipAni> _listBetDealerTipAni = new List<BetDealerTipAni>();
    List<Transform> _listDealerTipPos = new List<Transform>();
    /// <summary>
    /// Number of pots in each pot array; EvtPotMoney_MoveToWinner clamps any higher pot index to
    /// the last pot.
    /// </summary>
    readonly int MAX_POT_CNT = 2;
    public float _fDealerMoveTime = 1f;

    protected ushort _bGameKind;                    // 게임코드(핸드로우일 경우 GAME_KIND_HLHB가되어 
    protected int _iServerId;

    /// <summary>
    /// Destroys the objects of the chips or animations that a re-init drops from its lists.
    /// </summary>
    static void DestroyObjects(IEnumerable<Component> __list)
    {
        foreach (Component item in __list)
        {
            // An entry whose object is already destroyed compares equal to null under Unity's
            // overloaded equality, so it is skipped.
            if (item != null) Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Builds one tip chip and one tip animation per seat at the children named "0", "1", ... of
    /// the tip layout chosen for the seat count. The seat count and pot set come from the state
    /// InitChips leaves, so InitChips must run first.
    /// </summary>
    public void InitDealerTipChips(byte bMaxPlayer, int iServerid)
    {
        GameObject objPos = GameManager.Instance.GetPosTargetObject(_bMaxUser, _objsDealerTipPos);

        _chipPots[0].SetMoney(0, _bGameKind);
        _chipPots[1].SetMoney(0, _bGameKind);

        // Only a re-init has anything to tear down; on the first call all the lists are empty.
        if (_listBetDealerTipChip.Count > 0)
        {
            _listDealerTipPos.Clear();
            DestroyObjects(_listBetDealerTipChip);
            DestroyObjects(_listBetDealerTipAni);
            _listBetDealerTipChip.Clear();
            _listBetDealerTipAni.Clear();
        }

        for (byte i = 0; i < _bMaxUser; ++i)
        {
            Transform trPos = objPos.transform.Find(i.ToString());
            _listDealerTipPos.Add(trPos);

            // 생성
            GameObject objChip = UnityEngine.Object.Instantiate(_refBetDealerTipChip, trPos.position, Quaternion.identity);
            objChip.name = string.Format("BetDealerTipChip_{0}", i);
            objChip.transform.parent = myTrans;
            // Assigning the parent keeps the world transform, so the local scale is set back to
            // one to cancel the parent's scale.
            objChip.transform.localScale = Vector3.one;
            BetDealerTipChip chip = objChip.GetComponent<BetDealerTipChip>();
            chip.SetServerID(ServerID);
            chip.SetDefaultPos(trPos.localPosition);
            chip.bServerSeatNum = i;
            _listBetDealerTipChip.Add(chip);

            // 생성
            GameObject objAni = UnityEngine.Object.Instantiate(_refBetDealerTipAni, trPos.position, Quaternion.identity);
            objAni.name = string.Format("BetDealerTipAni_{0}", i);
            objAni.transform.parent = myTrans;
            objAni.transform.localScale = Vector3.one;
            BetDealerTipAni ani = objAni.GetComponent<BetDealerTipAni>();
            _listBetDealerTipAni.Add(ani);

            // 말 초기화
            chip.EvtBetChip_Clear();
        }
    }

    /// <summary>
    /// Tip-chip version of EvtBetChip_OutUser: when the leaving seat is the local player's, the tip
    /// chips are re-laid out for the same fixed seat number per table size. The leaving seat's tip
    /// chip is cleared in every case.
    /// </summary>
    public void EvtBetChip_OutUser2(sbyte cSeat)
    {
        if (bMySeat == cSeat)
        {
            int MySeatNum;
            switch (_bMaxUser)
            {
                case 9: MySeatNum = 4; break;
                case 6: MySeatNum = 3; break;
                case 5: MySeatNum = 2; break;
                case 3: MySeatNum = 1; break;
                default:
                    Debug.LogError("_bMaxUser is wrong:" + _bMaxUser);
                    MySeatNum = 3;
                    break;
            }

            EvtChip_ResetPos2(MySeatNum);
        }
        _listBetDealerTipChip[cSeat].Clear();
    }

    /// <summary>
    /// Applies the EvtChip_ResetPos rotation to the tip chips and tip anchors, then puts the dealer
    /// button back.
    /// </summary>
    public void EvtChip_ResetPos2(int iMySeatNum)
    {
        int iCenterSeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        int base_pos_num = _bMaxUser + (iCenterSeat - iMySeatNum);

        for (int i = 0; i < _bMaxUser; ++i)
        {
            int iListIdx = (base_pos_num + i) % _bMaxUser;
            var chip = _listBetDealerTipChip[i];

            chip.SetDefaultPos(_listDealerTipPos[iListIdx].localPosition);
            chip.SetServerSeat(_listDealerTipPos[iListIdx].localPosition);
        }
        EvtDealerChip_Move(_iDealerSeat);
    }

    /// <summary>
    /// Start the tip sequence here rather than through the coroutine alone, because this fills
    /// _DealerPos, which the move step reads.
    /// </summary>
    public void updateDealerChip(byte bSeat)
    {
        //룸으로 입장해서 네자리 중에 딜러 위치에 따라 칩 이동을 해줌.
        gsm = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
        _DealerPos = gsm.gameUI.GetCurBaseGame().GetDealerPos();
        
        StartCoroutine(IEUpdateDealerChip(bSeat));
    }

    /// <summary>
    /// Shows a tip of the big-blind amount at the seat and leaves it for one second. It then
    /// animates the tip to the dealer over one second and clears the seat's tip chip 0.05 s later.
    /// </summary>
    IEnumerator IEUpdateDealerChip(byte bSeat)
    {
        // The same offset goes to the tip setup and to its animation, so the chips appear and
        // start moving from one spot.
        Vector3 chipLocalPostion = new Vector3(30.0f,-30.0f,0);

        EvtBetChips_SelectInfo2(bSeat, Dealer._lBBlind, chipLocalPostion);

        yield return YieldCache.WaitForSeconds(1);

        EvtBetChip_MovePot2(bSeat, chipLocalPostion);

        yield return YieldCache.WaitForSeconds(0.05f);

        EvtBetChip_MovePotClear(bSeat);

        yield return YieldCache.WaitForSeconds(3);
    }

    public void EvtBetChips_SelectInfo2(byte bSeat, long lBetMoney, Vector3 chipLocalPostion)
    {
        Debug.Log("bSeat : " + bSeat);
        _listBetDealerTipChip[bSeat].SetDealerTip(_bGameKind, lBetMoney, chipLocalPostion);
    }

    public void EvtBetChip_MovePot2(byte bSeat, Vector3 chipLocalPostion)
    {
        // Moves the chip names shown on the seat's tip chip from the chip's local position to
        // _DealerPos in one second; bSeat indexes both lists by server seat.
        _listBetDealerTipAni[bSeat].OnMoveTipToDealer(_listBetDealerTipChip[bSeat].transform.localPosition, _DealerPos, _listBetDealerTipChip[bSeat].listChipName, chipLocalPostion, 1f);

        
    }

    public void EvtBetChip_MovePotClear(byte bSeat)
    {
        _listBetDealerTipChip[bSeat].DealerTipClear();
    }


    /// <summary>
    /// Bet chips, their animations and each seat's bet total for the current betting round, all
    /// indexed by server seat and sized by InitChips.
    /// </summary>
    List<BetChip> _listBetChip = new List<BetChip>();
    List<BetChipAni> _listBetAni = new List<BetChipAni>();
    List<long> _listMoney = new List<long>();

    public int ServerID
    {
        get { return _iServerId; }
        // Setting the server ID also looks up the game kind that every SetMoney and SetBet call
        // passes on, which is why InitChips sets it before zeroing the pots.
        set
        {
            _iServerId = value;
            this._bGameKind = GameManager.Instance.FindGameInfo(value)._SINo;       // 게임코드(핸드로우일 경우 GAME_KIND_HLHB가되어
        }
    }

    public GameObject _objDeal;
    /// <summary>
    /// Stays -1 while the local player has no seat; the mapping code then uses the center index,
    /// which makes the rotation zero.
    /// </summary>
    protected sbyte _bMySeat = -1;                  // 나의 자리 번호
    public GameObject[] _objsDealerPos;
    public GameObject[] _objsBetPos;        // 유저별 BetPos
    public GameObject[] _objsUserPos;        // 유저별 UserPos
    public GameObject[] _objsDealerTipPos;        // 유저별 DealerTipPos
    public sbyte bMySeat
    {
        get { return _bMySeat; }
        set { _bMySeat = value; }
    }

    /// <summary>
    /// Anchors for the dealer button, bet chips and player avatars, kept in layout order; the
    /// mapping code picks from them by rotated client seat.
    /// </summary>
    List<Transform> _listDealerPos = new List<Transform>();
    List<Transform> _listBetChipPos = new List<Transform>();
    List<Transform> _listUserPos = new List<Transform>();

    Transform myTrans;

    public GameObject _refBetChip;
    public GameObject _refBetAni;
    public Transform _trBetMeet;             // 모이는 위치
	/// <summary>
	/// Pot sets for two-seat and other tables; InitChips points _chipPots at one of them.
	/// </summary>
	public PotMoney[] _chipPots_Normal;
	public PotMoney[] _chipPots_2;
	public PotMoney[] _chipPots;

    public PotMoney[] _chipTwicePots;

    public UILabel _lblTotMoney;
    /// <summary>
    /// Running total of all bets since the last EvtPotMoney_Clear.
    /// </summary>
    long _lTotMoney = 0;

    byte _bMaxUser;
    /// <summary>
    /// Kept so that a seat re-layout can put the dealer button back on the same seat.
    /// </summary>
    int _iDealerSeat = 0;

    void Awake()
    {
        // Cached before any Init call; new chips and animations are parented to it.
        myTrans = transform;
    }

    void Start()
    {
       
    }

    IEnumerator TestCode()
    {
        yield break;
    }
    // 초기화 작업
    void InitPot()
    {
		_chipPots_Normal [0].SetMoney (0, _bGameKind);
		_chipPots_Normal [1].SetMoney (0, _bGameKind);
		_chipPots_2 [0].SetMoney (0, _bGameKind);
		_chipPots_2 [1].SetMoney (0, _bGameKind);
        _chipTwicePots[0].SetMoney(0, _bGameKind);
        _chipTwicePots[1].SetMoney(0, _bGameKind);
    }

    public void InitChips(byte bMaxPlayer, int iServerid)
    {
        _bMaxUser = bMaxPlayer;
        
        ServerID = iServerid;
        InitPot();


        GameObject objPosBet = GameManager.Instance.GetPosTargetObject(_bMaxUser, _objsBetPos);
        GameObject objPosDealer = GameManager.Instance.GetPosTargetObject(_bMaxUser, _objsDealerPos);
        GameObject objPosUser = GameManager.Instance.GetPosTargetObject(_bMaxUser, _objsUserPos);

        // 풀인지 체크하여 POT 세팅
		if (bMaxPlayer == 2) 
		{
			_chipPots = _chipPots_2;
			// The parent of the pot set is also the meeting point that bets fly to and that
			// winnings fly from.
			_trBetMeet = _chipPots_2[0].transform.parent;
		}
		else 
		{
			_chipPots = _chipPots_Normal;
			_trBetMeet = _chipPots_Normal [0].transform.parent;
		}

        _chipPots[0].SetMoney(0, _bGameKind);
        _chipPots[1].SetMoney(0, _bGameKind);

        _chipTwicePots[0].SetMoney(0, _bGameKind);
        _chipTwicePots[1].SetMoney(0, _bGameKind);
        if (_listBetChip.Count > 0)
        {
            _listBetChipPos.Clear();
            _listDealerPos.Clear();
            _listUserPos.Clear();
            DestroyObjects(_listBetChip);
            DestroyObjects(_listBetAni);
            _listBetChip.Clear();
            _listBetAni.Clear();
            _listMoney.Clear();
        }
        // 초기화
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            // Anchors are found by child name "0" to "n-1", so each layout needs one child per
            // seat named by its index.
            Transform trPos = objPosBet.transform.Find(i.ToString());
            _listBetChipPos.Add(trPos);

            Transform trDealer = objPosDealer.transform.Find(i.ToString());
            _listDealerPos.Add(trDealer);

            Transform trUserChip = objPosUser.transform.Find(i.ToString());
            _listUserPos.Add(trUserChip);

            // 생성
			GameObject objChip = Object.Instantiate(_refBetChip, trPos.position, Quaternion.identity);
            objChip.name = string.Format("BetChip_{0}", i);
            objChip.transform.parent = myTrans;
            objChip.transform.localScale = Vector3.one;
            BetChip chip = objChip.GetComponent<BetChip>();
            chip.SetServerID(ServerID);
			chip.SetDefaultPos (trPos.localPosition);
            chip.bServerSeatNum = i;
            _listBetChip.Add(chip);

			GameObject objAni = Object.Instantiate(_refBetAni, trPos.position, Quaternion.identity);
            objAni.name = string.Format("BetChipAni_{0}", i);
            objAni.transform.parent = myTrans;
            objAni.transform.localScale = Vector3.one;
            BetChipAni ani = objAni.GetComponent<BetChipAni>();
            _listBetAni.Add(ani);

            // Each seat's round total starts at zero.
            _listMoney.Add(0);

            // 말 초기화
            chip.EvtBetChip_Clear();
        }
    }

    int GetClientSeat(byte bServerSeat)
    { 
        int MySeat = bMySeat;
        if(MySeat < 0)
        {
            MySeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        }
        int iCenterSeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);


        // Adding _bMaxUser keeps the sum from going negative before the modulo. Example with 9
        // seats, center index 4 and my seat 7: server seat 7 gives (9 - 3 + 7) % 9 = 4, the
        // center, and server seat 0 gives 6 % 9 = 6.
        return (_bMaxUser + (iCenterSeat - MySeat) + bServerSeat) % _bMaxUser;
    }

    /// <summary>
    /// Re-lays out the bet chips as if the local player sat at iMySeatNum. Chip i still serves
    /// server seat i and goes to the anchor at its rotated index.
    /// </summary>
    public void EvtChip_ResetPos(int iMySeatNum)
    {
        int iCenterSeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        int base_pos_num = _bMaxUser + (iCenterSeat - iMySeatNum);

        for(int i = 0; i < _bMaxUser; ++i)
        {
            int iListIdx = (base_pos_num + i) % _bMaxUser;
            var chip = _listBetChip[i];

            chip.SetDefaultPos(_listBetChipPos[iListIdx].localPosition);
            chip.SetServerSeat(_listBetChipPos[iListIdx].localPosition);
        }

        EvtDealerChip_Move(_iDealerSeat);
    }

    /// <summary>
    /// Places the dealer button straight onto the anchor of the rotated dealer seat, using the same
    /// formula as GetClientSeat.
    /// </summary>
    public void EvtDealerChip_SetPos(int iDealerIdx)
    {
        _iDealerSeat = iDealerIdx;

        int MySeat = bMySeat;
        if (MySeat < 0)
        {
            MySeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        }
        int iCenterSeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        int base_pos_num = _bMaxUser + (iCenterSeat - MySeat);

        int iListIdx = (base_pos_num + iDealerIdx) % _bMaxUser;
        _objDeal.transform.position = _listDealerPos[iListIdx].position;
    }

    /// <summary>
    /// Does the same placement as EvtDealerChip_SetPos; EvtChip_ResetPos calls it to put the button
    /// back after a rotation.
    /// </summary>
    public void EvtDealerChip_Move(int iDealerIdx)
    {
        _iDealerSeat = iDealerIdx;
        int MySeat = bMySeat;
        if(MySeat < 0)
        {
            MySeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        }
        int iCenterSeat = GameManager.Instance.GetUserCenterIdx(_bMaxUser);
        int base_pos_num = _bMaxUser + (iCenterSeat - MySeat);

        int iListIdx = (base_pos_num + iDealerIdx) % _bMaxUser;

        _objDeal.transform.position = _listDealerPos[iListIdx].position;
    }

	public void EvtBetChips_SelectInfo(byte bSeat, uint dwBetType, long lBetMoney)
    {
        _listBetChip[bSeat].SetBet(_bGameKind, dwBetType, lBetMoney);
    }

    public void EvtBetChip_AddBetting(byte bSeat, long lBetMoney)
    {
        // Updates both the table total and the seat's round total, and the chip shows the seat's
        // running sum; for example, bets of 100 and then 200 show 300.
        _lTotMoney += lBetMoney;
        _listMoney[bSeat] += lBetMoney;

        EvtTotMoney_SetMoney(_lTotMoney);
        _listBetChip[bSeat].SetBetMoney(_listMoney[bSeat], _bGameKind);
    }

	public void EvtChipAni(byte bSeat, long n64Bet)
    {
        if (n64Bet > 0)
        {
            Vector3 userPos = _listUserPos[GetClientSeat(bSeat)].localPosition;
            Vector3 BetPos = new Vector3(_listBetChipPos[GetClientSeat(bSeat)].localPosition.x+40,_listBetChipPos[GetClientSeat(bSeat)].localPosition.y,_listBetChipPos[GetClientSeat(bSeat)].localPosition.z);
        }
    }


    // 체크, 리레이즈 배팅시 다음 베팅을 위한 Default State설정(State 호출시 마지막에 꼭 한번만 해줄 것!)
    public void EvtBetChip_NextTableState()
    {
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            // Zeroing the totals makes the next round's AddBetting start from zero.
            _listMoney[i] = 0;
            _listBetChip[i].NextTableState();
        }
    }

    /// <summary>
    /// Zeroes the round totals and calls Clear on each chip; EvtBetChip_Delete does the same but
    /// calls EvtBetChip_Clear.
    /// </summary>
    public void EvtBetChip_AllClear()
    {
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            _listMoney[i] = 0;
            _listBetChip[i].Clear(); ;
        }
    }

    public void EvtBetChip_Delete()
    {
        for (byte i = 0; i < _bMaxUser; ++i)
        {
            _listMoney[i] = 0;
            _listBetChip[i].EvtBetChip_Clear(); ;
        }
    }
    /// <summary>
    /// When the local player leaves, the chips are re-laid out for a fixed seat number chosen by
    /// table size (9 gives 4, 6 gives 3, 5 gives 2, 3 gives 1; any other size logs an error and
    /// uses 3). The leaving seat's chip is cleared in every case.
    /// </summary>
    public void EvtBetChip_OutUser(sbyte cSeat)
    {
        if (bMySeat == cSeat)
        {
            int MySeatNum;
            switch (_bMaxUser)
            {
                case 9: MySeatNum = 4; break;
                case 6: MySeatNum = 3; break;
                case 5: MySeatNum = 2; break;
                case 3: MySeatNum = 1; break;
                default:
                    Debug.LogError("_bMaxUser is wrong:" + _bMaxUser);
                    MySeatNum = 3;
                    break;
            }

            EvtChip_ResetPos(MySeatNum);
        }
        _listBetChip[cSeat].Clear();
    }

    /// <summary>
    /// Reverses AddBetting for the seat's round total only; the table total stays as it is.
    /// </summary>
    public void EvtBetChip_SubBetting(byte bSeat, long lMoney)
    {
        _listMoney[bSeat] -= lMoney;
        _listBetChip[bSeat].SetBetMoney(_listMoney[bSeat], _bGameKind);
    }

    public void EvtRate_SetRate(byte bSeat, float fRate, float fMaxRate, float fLateTime, float __fTie)
    {
        // The chip is told whether its rate equals the maximum, using an exact float comparison.
        _listBetChip[bSeat].SetRate(fRate, fRate == fMaxRate, fLateTime, __fTie);
    }


    public void EvtReturnMoney(byte bSeat, long lMoney)
    {
    }


    /// <summary>
    /// Zeroes every regular pot and shows the money on the chosen run-it-twice pot.
    /// </summary>
    public void EvtPotMoney_RunItTwicePotMoney(byte bPotIndex, long lPotMoney)
    {
        foreach (PotMoney iter in _chipPots)
        {
            iter.SetMoney(0, _bGameKind);
        }
        _chipTwicePots[bPotIndex].SetMoney(lPotMoney, _bGameKind);
    }

    public void EvtPotMoney(byte bPotIndex, long lPotMoney)
    {
        // A second pot holding money pushes the main pot 90 units to the left to make room; any
        // other call moves the main pot back to its origin.
        if(bPotIndex == 1 && lPotMoney > 0)
        {
            _chipPots[0].MoveLocalPosition(new Vector3(-90, 0, 0));
        }
        else
        {
            _chipPots[0].MoveLocalPosition(new Vector3(0, 0, 0));
        }
        _chipPots[bPotIndex].SetMoney(lPotMoney, _bGameKind);
    }

    public void EvtBetChip_MovePot()
    {
        for (int i = 0; i < _bMaxUser; ++i)
        {
            // Each seat's chips fly from the chip's position to the meeting point, and then the
            // chip moves to its next-round state.
            _listBetAni[i].OnMoveBetToPot(_listBetChip[i].transform.localPosition, _trBetMeet.localPosition, _listBetChip[i].listChipName);
            _listBetChip[i].NextTableState();
        }
    }

    public void EvtPotMoney_Clear()
    {
        // Also puts the main pot back at its origin in case EvtPotMoney shifted it, and zeroes the
        // table total.
        _chipPots[0].SetMoney(0, _bGameKind);
        _chipPots[1].SetMoney(0, _bGameKind);
        _chipPots[0].gameObject.transform.localPosition = Vector3.zero;
        _chipTwicePots[0].SetMoney(0, _bGameKind);
        _chipTwicePots[1].SetMoney(0, _bGameKind);
        _lTotMoney = 0;

        EvtTotMoney_SetMoney(_lTotMoney);
    }

    public void EvtPotMoney_MoveToWinner(byte bPotIndex, long lPotMoney, long[] lReturnHi)
    {
        // lReturnHi holds each seat's share in server seat order and must have at least _bMaxUser
        // entries.
        long lReturnSumMoney = 0;

        for (byte i = 0; i < _bMaxUser; ++i)
        {
            if (lReturnHi[i] > 0)
            {
                lReturnSumMoney += lReturnHi[i];
                // The animation belongs to the server seat, but its target is the avatar anchor of
                // the mapped client seat.
                _listBetAni[i].OnMovePotToUser(_trBetMeet.localPosition, _listUserPos[GetClientSeat(i)].localPosition, lReturnHi[i]);
            }
        }


        // The pot keeps only the part not paid out; for example, a pot of 1000 with shares of 600
        // and 300 leaves 100.
        lReturnSumMoney = lPotMoney - lReturnSumMoney;

        // Pot indexes of 2 and above all go to pot 1; for example, index 3 shows on pot 1.
        byte bIdx = bPotIndex < MAX_POT_CNT ? bPotIndex : (byte)(MAX_POT_CNT - 1);

        _chipPots[bIdx].SetMoney(lReturnSumMoney, _bGameKind);
    }

    public void EvtTotMoney_SetMoney(long lMoney)
    {
        _lTotMoney = lMoney;
    }

    public void EvtTotMoney_RunItTwice(bool __isRIt)
    {
    }
}
