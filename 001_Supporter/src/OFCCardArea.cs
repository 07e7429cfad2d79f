/*
 * Runs one player's card area: 13 board slots held in _arrBCard as rows of 5, 5 and 3, plus hand
 * cards created at runtime under a UIGrid. Hand state lives in two collections. _listHCardNum
 * keeps the dealt numbers in order, and _listHCardPos maps each card number to a 1-based board
 * slot, with 0 while it is still in the hand. SetHandListReg fills both and must run before the
 * placing, checking and reset methods that read them. Drag events from the cards arrive as
 * EvtCard_ReturnPos and EvtCard_MovePos, which update the map, set locks and forward the result to
 * _objCardEventObject through SendMessage. SetClientPos sets _iHandCardGap, which every later
 * position formula uses, and MoveTo animates a temporary card between slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//#{ CARD
public class OFCCardArea : MonoBehaviour
{
    /// <summary>
    /// Set only by Init; copied onto each card that is created or dealt, so the card carries its
    /// owner's id.
    /// </summary>
    protected int _iServerId = 0;
    public int ServerID { get { return _iServerId; } }

    #region 게임 정보
    /// <summary>
    /// Fixed 13 slots assigned in the scene; index i gets bBoardPos i+1, and indices 0-4, 5-9 and
    /// 10-12 form the three rows.
    /// </summary>
    public OFCCard[] _arrBCard = new OFCCard[13];     //보드의 카드 Sprite
    /// <summary>
    /// Filled by SetHCard or DistributtionHCard and destroyed by ClearHCard; ResetHCard and
    /// UnderCard assume entry i holds the card at _listHCardNum[i].
    /// </summary>
    public List<OFCCard> _arrHCard = new List<OFCCard>(); //핸드의 카드(뒷면) Sprite

    /// <summary>
    /// Holds only nonzero card numbers; the whole list goes out with each EvtCard_ThrowCard
    /// message, and only ResetGame and ResetThrowCard empty it.
    /// </summary>
    private List<byte> _listThrowAwayCard = new List<byte>();//화면에 보여지는 버린 카드 [서버에 보내는 카드]

    /// <summary>
    /// ShowSortButton uses this to choose which sort button is visible; None hides both.
    /// </summary>
    public enum eCACRD_SORTTYPE
    {
        eCard_Sort_None = 0,
        eCard_Sort_Number,
        eCard_Sort_Patten,
    }

    /// <summary>
    /// Init sets this and _bClientSeat to the same value; afterwards only _bClientSeat changes,
    /// through SetClientPos.
    /// </summary>
    public byte _bServerSeat;//서버의 진짜 Seat
    /// <summary>
    /// Chooses the layout in SetClientPos and the row start x in DistributtionBCard: 0 gives the
    /// full-size layout, any other value the 0.65-scale one.
    /// </summary>
    public byte _bClientSeat;//자리 방향1:왼쪽 밑, 0:오른쪽 아래(기본), 3:위 오른쪽, 2:위 가운데
    public GameObject _refMoveCard;//보드 움직일 때 카드
    public GameObject _refOFCCard;
    public GameObject _objCrash;    //보드 엎어짐.
    public GameObject _objEvent;    //보드 족보 이펙트
    public GameObject _objCardEventObject;

    public Transform _trHand;      //손에 들고있는 카드 Transform
    public Transform _trBoard;      //집합 Transform
    public Transform _trBottom;     //맨 아래줄을 배치할 Transform
    public Transform _trMiddle;     //아래에서 둘째줄을 배치할 Transform
    public Transform _trTop;     //위에줄을 배치할 Transform
    public UIGrid _gridHand;       //손에 들고 있는 카드를 그리드로 배치하기 위함.
    public GameObject _objSortNum;
    public GameObject _objSortPattern;

    public UILabel[] _lblHandHi = new UILabel[3];   //Btn손패들
    public UISprite[] _sprHandHiBG = new UISprite[3];

    public UILabel[] _lblScore = new UILabel[3];   //점수

    /// <summary>
    /// SetHandListReg gives every dealt card except 128 an entry with value 0; a duplicate number
    /// is logged and kept once, so Count is the number of distinct cards.
    /// </summary>
    Dictionary<byte, byte> _listHCardPos = new Dictionary<byte, byte>();                //카드가 배치되었는지 정보..Key = CardNum, Value=Pos(0~12)
    /// <summary>
    /// Keeps the dealt order, including 128 entries, which the position map skips.
    /// </summary>
    List<byte> _listHCardNum = new List<byte>();    //핸드의 한바퀴 하나를 여기에 담아둔다.
    /// <summary>
    /// Cards that must be on the board before the hand locks; set by SetHandListReg and compared
    /// with the placed count in EvtCard_MovePos, CheckHandCard and AutoHandCard.
    /// </summary>
    byte _bBoardDeployCnt = 0;

    /// <summary>
    /// Serves as both the tween duration and the wait before the moved card is applied, so the two
    /// stay in step.
    /// </summary>
    const float _fCardMoveTime = 0.2f;
    /// <summary>
    /// True only while SetEvent shows case 3; every other case resets it.
    /// </summary>
    public bool _isFantasylandEffect = false;
    /// <summary>
    /// Horizontal step between cards in a row or in the hand; it stays 0 until SetClientPos runs,
    /// and every position computed from it collapses to one x until then.
    /// </summary>
    int _iHandCardGap = 0;
    #endregion

    #region MONOBEHAVIOUR
    void Start()
    {
    }
    #endregion

    #region 기본
    /// <summary>
    /// 초기화
    /// </summary>
    public void Init(int iServerID, byte bSeat)
    {
        // Resets content and seats but not the layout; SetClientPos places the board and sets the
        // card gap.
        _iServerId = iServerID;
        ClearBCard();
        ClearHCard();
        ClearHandHi();
        _objCrash.SetActive(false);
        // -1 falls to the default branch of SetEvent, which hides the event effect.
        SetEvent(-1);
        _bClientSeat = bSeat;
        _bServerSeat = bSeat;
    }

    /// <summary>
    /// 보여지는 Seat를 변경.
    /// </summary>
    /// <param name="bClientSeat"></param>
    public void SetClientPos(byte bClientSeat)
    {
        _bClientSeat = bClientSeat;

        // The area, board and hand offset arrays each have three entries indexed by bClientSeat,
        // so the seat here must be 0, 1 or 2.
        Vector3[] vecArea = new Vector3[]
        { 
            new Vector3(-252, 0, 0),      // _arrUserOFCArea[0] bottom right
            new Vector3(187, 0, 0),       // _arrUserOFCArea[1] middle
            new Vector3(-187, 0, 0),      // _arrUserOFCArea[2] top
        };

        //pc의 보드 위치 지정
        Vector3[] vecBoard = new Vector3[]
        { 
            new Vector3(0, 47, 0),      // _arrUserOFCArea[0] bottom right
            new Vector3(0, 0, 0),       // _arrUserOFCArea[1] middle
            new Vector3(0, 0, 0),      // _arrUserOFCArea[2] top
        };
        Vector3[] vecHand = new Vector3[]
        {   
            new Vector3(0, 260, 0),      // _arrUserOFCArea[0] bottom right
            new Vector3(0, -135, 0),       // _arrUserOFCArea[1] middle
            new Vector3(0, -135, 0),      // _arrUserOFCArea[2] top
        };

        Vector3 vecBoardScale = Vector3.zero;
        Vector3[] vecHandHi = new Vector3[3];
        Vector3[] vecPLabel = new Vector3[3];
        Vector2[] vecSize = new Vector2[3];

        // Seat 0 uses full scale and gap 75. Each row starts at its left edge and steps right,
        // giving -150, -75, 0, 75, 150 for the five-card rows and -75, 0, 75 for the top row, so
        // the short row stays centred.
        if (bClientSeat == 0)
        {
            vecBoardScale = new Vector3(1f, 1f, 1f);
            _iHandCardGap = 75;

            vecHandHi[0] = new Vector3(0, -88, 0);
            vecPLabel[0] = new Vector3(162, -20, 0);
            vecSize[0] = new Vector2(372, 26);

            vecHandHi[1] = new Vector3(0, 12, 0);
            vecPLabel[1] = new Vector3(162, 79, 0);
            vecSize[1] = new Vector2(372, 26);

            vecHandHi[2] = new Vector3(0, 112, 0);
            vecPLabel[2] = new Vector3(87, 180, 0);
            vecSize[2] = new Vector2(224, 26);

            //bottom(b)
            int iBX = 0;
            int iBY = 0;
            int iBZ = 0;
            iBX = -150;
            _arrBCard[0].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[1].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[2].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[3].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[4].transform.localPosition = new Vector3(iBX, iBY, iBZ);

            //middle(m)
            iBX = -150;
            _arrBCard[5].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[6].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[7].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[8].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[9].transform.localPosition = new Vector3(iBX, iBY, iBZ);

            //top(t)
            iBX = -75;
            _arrBCard[10].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[11].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[12].transform.localPosition = new Vector3(iBX, iBY, iBZ);
        }
        else
        {
            // Other seats use scale 0.65 and gap 77, so rows run -154, -77, 0, 77, 154 and the top
            // row -77, 0, 77, in board space before the scale applies.
            vecBoardScale = new Vector3(0.65f, 0.65f, 1);
            _iHandCardGap = 77;

            vecHandHi[0] = new Vector3(0, -84, 0);
            vecPLabel[0] = new Vector3(102, -49, 0);
            vecSize[0] = new Vector2(248, 26);

            vecHandHi[1] = new Vector3(0, -19, 0);
            vecPLabel[1] = new Vector3(102, 17, 0);
            vecSize[1] = new Vector2(248, 26);

            vecHandHi[2] = new Vector3(0, 45, 0);
            vecPLabel[2] = new Vector3(52, 81, 0);
            vecSize[2] = new Vector2(148, 26);

            //bottom(b)
            int iBX = 0;
            int iBY = 0;
            int iBZ = 0;
            iBX = -154;
            _arrBCard[0].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[1].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[2].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[3].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[4].transform.localPosition = new Vector3(iBX, iBY, iBZ);

            //middle(m)
            iBX = -154;
            _arrBCard[5].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[6].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[7].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[8].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[9].transform.localPosition = new Vector3(iBX, iBY, iBZ);

            //top(t)
            iBX = -77;
            _arrBCard[10].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[11].transform.localPosition = new Vector3(iBX, iBY, iBZ); iBX += _iHandCardGap;
            _arrBCard[12].transform.localPosition = new Vector3(iBX, iBY, iBZ);
        }

        // Places the whole area; the board and hand transforms below are positioned relative to
        // it.
        gameObject.transform.localPosition = vecArea[bClientSeat];

        _trBoard.localPosition = vecBoard[bClientSeat];
        // The hand gets the same scale below, so hand cards match board cards in size.
        _trBoard.localScale = vecBoardScale;

        //Placing에서 화면 위치
        _trHand.localPosition = vecHand[bClientSeat];
        _trHand.localScale = vecBoardScale;

        //Label Pos
        _lblHandHi[0].transform.localPosition = vecHandHi[0];
        _lblHandHi[1].transform.localPosition = vecHandHi[1];
        _lblHandHi[2].transform.localPosition = vecHandHi[2];

        // Each label background follows its row's width, so the three-card row gets a narrower
        // strip than the two five-card rows.
        _sprHandHiBG[0].SetDimensions((int)vecSize[0].x, (int)vecSize[0].y);
        _sprHandHiBG[1].SetDimensions((int)vecSize[1].x, (int)vecSize[1].y);
        _sprHandHiBG[2].SetDimensions((int)vecSize[2].x, (int)vecSize[2].y);

        _lblScore[0].transform.localPosition = vecPLabel[0];
        _lblScore[1].transform.localPosition = vecPLabel[1];
        _lblScore[2].transform.localPosition = vecPLabel[2];
    }

    /// <summary>
    /// 다음 게임을 위해
    /// </summary>
    public void ResetGame()
    {
        ClearBCard();
        ClearHCard();
        ClearHandHi();
        _objCrash.SetActive(false);
        SetEvent(-1);

        // Unlike Init, this also empties the throw-away list and leaves the server id and seats
        // unchanged.
        _listThrowAwayCard.Clear();
    }

    /// <summary>
    /// 보드 카드 초기화
    /// </summary>
    public void ClearBCard()
    {
        // Board positions are 1-based so that 0 can mean "in the hand" in _listHCardPos and
        // bTargetPos.
        for (byte i = 0; i < 13; i++)
        {
            _arrBCard[i].Init();
            _arrBCard[i].bBoardPos = (byte)(i + 1);
            // Makes each slot report its drag events back to this component.
            _arrBCard[i].SetEvtObject(this.gameObject);
        }
    }

    /// <summary>
    /// 손에 들고 있는 패를 숨기기/보이기
    /// </summary>
    public void ShowHandCard(bool isShow) { _trHand.gameObject.SetActive(isShow); }

    /// <summary>
    /// Rebuilds the throw-away list from scratch without zero entries and sends the full list, even
    /// when it ends up empty.
    /// </summary>
    public void ResetThrowCard(byte[] arrbCard)
    {
        _listThrowAwayCard.Clear();

        foreach (byte i in arrbCard)
        {
            if (i > 0)
            {
                _listThrowAwayCard.Add(i);
            }
        }

        _objCardEventObject.SendMessage("EvtCard_ThrowCard", _listThrowAwayCard, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Adds the card FindThrowCard reports as missing from the board data; when that returns 0
    /// nothing is added, but the current list is still sent.
    /// </summary>
    public void ThrowCard(DRATATIA_OFCBCard rBCard)
    {
        byte bThrowCardNum = FindThrowCard(rBCard);
        Debug.Log("bThrowCardNum:" + bThrowCardNum);

        if (bThrowCardNum > 0)
        {
            _listThrowAwayCard.Add(bThrowCardNum);
        }

        _objCardEventObject.SendMessage("EvtCard_ThrowCard", _listThrowAwayCard, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns the first mapped card number that appears nowhere in rBCard.bCard, or 0 when every
    /// mapped card is present. Example: keys {12, 30, 45} with bCard holding 12 and 45 return 30.
    /// </summary>
    public byte FindThrowCard(DRATATIA_OFCBCard rBCard)
    {
        foreach (KeyValuePair<byte, byte> pair in _listHCardPos)
        {
            bool isFind = false;
            // The inner loop does not stop at a match; isFind only records whether any entry
            // matched.
            for (int i = 0; i < rBCard.bCard.Length; i++)
            {
                if (pair.Key == rBCard.bCard[i])
                {
                    isFind = true;
                }
            }

            if (isFind == false)
            {
                return pair.Key;
            }
        }

        return 0;
    }

    /// <summary>
    /// 핸드 카드 초기화
    /// </summary>
    public OFCCard CreateHandCard(GameObject i_objParent = null)
    {
        // With no parent the card goes straight into the hand grid; DistributtionHCard passes the
        // dealer object so the card starts there.
        GameObject newCardObj = NGUITools.AddChild((i_objParent != null) ? i_objParent : _gridHand.gameObject, _refOFCCard);
        var comp = newCardObj.GetComponent<OFCCard>();
        comp.Init();
        comp.SetEvtObject(this.gameObject);
        comp.transform.localScale = Vector3.one;
        return comp;
    }

    public void ClearHCard()
    {
        // Both hand collections are cleared together, so position lookups never refer to cards
        // that no longer exist.
        _listHCardNum.Clear();
        _listHCardPos.Clear();

        foreach (OFCCard aCard in _arrHCard)
        {
            GameObject.Destroy(aCard.gameObject);
        }

        // Destroy takes effect later in the frame, but the list is cleared at once so no later
        // code reaches these references.
        _arrHCard.Clear();
    }

    /// <summary>
    /// 선택 족보 초기화
    /// </summary>
    public void ClearHandHi()
    {
        // All three rows have both labels emptied and hidden.
        for (byte i = 0; i < 3; i++)
        {
            _lblScore[i].text = string.Empty;
            _lblHandHi[i].text = string.Empty;
            _lblScore[i].gameObject.SetActive(false);
            _lblHandHi[i].gameObject.SetActive(false);
        }
    }
    #endregion


    #region 솔팅
    /// <summary>
    /// After a number sort the number button hides and the pattern button shows, so the visible
    /// button always offers the other order.
    /// </summary>
    public void OnClickSortNumber()
    {
        // 숫자로 정렬
        SortNumber();

        //정렬버튼 변경
        _objSortNum.SetActive(false);
        _objSortPattern.SetActive(true);

        // The sort only renames cards; repositionNow makes the grid lay its children out again on
        // its next update.
        _gridHand.repositionNow = true;
    }

    public void OnClickSortPattern()
    {
        // 문양으로 정렬
        SortPattern();

        _objSortPattern.SetActive(false);
        _objSortNum.SetActive(true);

        _gridHand.repositionNow = true;
    }

    /// <summary>
    /// Calls ChangeObjectNameNumber on each hand card; any new order comes from the names these
    /// calls set.
    /// </summary>
    public void SortNumber()
    {
        foreach (OFCCard aCard in _arrHCard)
        {
            aCard.ChangeObjectNameNumber();
        }
    }

    public void SortPattern()
    {
        foreach (OFCCard aCard in _arrHCard)
        {
            aCard.ChangeObjectNamePattern();
        }
    }
    #endregion

    #region 보드 카드
    /// <summary>
    /// 보드 카드를 세팅
    /// </summary>
    /// <param name="arrCardNum"></param>
    public void SetBCard(byte[] arrCardNum)
    {
        // Fills slots in order from index 0; the array may hold at most 13 entries, and slots past
        // its end keep their current cards.
        byte bIdx = 0;
        foreach (byte bCardNum in arrCardNum)
        {
            _arrBCard[bIdx].SetCard(bCardNum);
            bIdx++;
        }
    }

    /// <summary>
    /// 보드 카드를 잠근다.
    /// 버린패 이벤트를 방지하기 위해(모든 카드)
    /// </summary>
    public void BoardCardLock()
    {
        // Every slot is locked, filled or empty, so no card can be dropped on the board.
        foreach (OFCCard aCrad in _arrBCard)
        {
            aCrad.IsLock = true;
        }
    }

    /// <summary>
    /// 보드 카드를 풀기(비어있는 카드)
    /// </summary>
    public void BoardCardUnLock()
    {
        // Filled slots stay locked and only empty ones accept a card.
        foreach (OFCCard aCrad in _arrBCard)
        {
            if (aCrad._bCardNum > 0)
            {
                aCrad.IsLock = true;
            }
            else
            {
                aCrad.IsLock = false;
            }
        }
    }

    /// <summary>
    /// 뒤집어 진 카드를 뒤집기 위해
    /// </summary>
    public void TurnBCard(byte bIdx, byte bCardNum)
    {
        // A zero number clears the slot through Init and skips the lock change below.
        if (bCardNum == 0)
        {
            _arrBCard[bIdx].Init();
            return;
        }

        byte bTmpCardNum = _arrBCard[bIdx]._bCardNum;

        // Each nonzero update leaves the slot unlocked.
        _arrBCard[bIdx].IsLock = false;

        // 128 is the value the dealing methods set before SetFrontCard supplies a number. Here the
        // new number becomes the front face and TurnCard runs, unless the new value is also 128.
        // Any other current value is replaced directly through SetCard.
        if (bTmpCardNum == 128)
        {
            _arrBCard[bIdx].SetFrontCard(bCardNum);
            _arrBCard[bIdx]._sprCard.enabled = true;
            if (bCardNum != 128)
            {
                _arrBCard[bIdx].TurnCard();
            }
        }
        else
        {
            _arrBCard[bIdx].SetCard(bCardNum);
        }
    }

    public void SetBCard(byte bIdx, byte bCardNum, bool isLock = true)
    {
        // The lock is set before the number, so the slot's state is final when SetCard runs.
        _arrBCard[bIdx].IsLock = isLock;
        _arrBCard[bIdx].SetCard(bCardNum);
    }
    #endregion

    #region 핸드 카드
    /// <summary>
    /// Builds bCount hand cards from bCardNum, which must hold at least that many entries; new
    /// cards are appended to _arrHCard without clearing it.
    /// </summary>
    public void SetHCard(byte bCount, byte[] bCardNum, bool isLock = true)
    {
        for (byte i = 0; i < bCount; i++)
        {

            OFCCard aCard = this.CreateHandCard();
            this._arrHCard.Add(aCard);
            // Two-digit names keep name order equal to deal order, and AutoHandCard relies on that
            // when it sorts by name.
            aCard.name = string.Format("item_{0:00}", i);
            aCard.bTargetPos = 0;
            aCard.ServerID = this.ServerID;
            aCard.IsLock = isLock;

            aCard.SetCard(bCardNum[i]);

            // Centres the hand on x = 0 using integer division. Example with gap 75 and 3 cards:
            // 37 - 112 + 75*i gives -75, 0 and 75.
            int iHCardX = _iHandCardGap / 2 - (bCount * _iHandCardGap / 2) + _iHandCardGap * i;
            aCard.transform.localPosition = new Vector3(iHCardX, 0, 0);
        }
    }

    /// <summary>
    /// 족보 완료후에 카드 고침.
    /// 파기...
    /// </summary>
    /// <param name="isLock"></param>
    public void SetBCardControll(bool isLock)
    {
        // Gives all 13 slots the same lock, unlike BoardCardUnLock, which depends on whether a
        // slot is filled.
        foreach (OFCCard aBCard in _arrBCard)
        {
            aBCard.IsLock = isLock;
        }
    }
    #endregion

    #region 이벤트
    //OK
    public void EvtCard_ReturnPos(OFCCard obj)   //Card에서 드래그 후 들어오는 경우
    {
        Debug.Log("EvtCard_ReturnPos bCardNum:" + obj._bCardNum + " bBoardPos:" + obj.bBoardPos);

        // Records where the dragged card ended; a bBoardPos of 0 marks it as back in the hand.
        _listHCardPos[obj._bCardNum] = obj.bBoardPos;
    }

    //OK
    public void EvtCard_MovePos(OFCCard obj)
    {
        byte bCardNum = obj._bCardNum;
        Debug.Log("EvtCard_MovePos bCardNum:" + bCardNum + " bBoardPos:" + obj.bBoardPos);

        // An empty card has no map entry, so nothing is locked or sent.
        if (bCardNum == 0)
        {
            return;
        }

        _listHCardPos[bCardNum] = obj.bBoardPos;

        byte bLimitHCardCnt = _bBoardDeployCnt;
        // Counts map entries with a nonzero position, that is, cards currently on the board.
        byte bBPosCnt = 0;
        foreach (KeyValuePair<byte, byte> pair in _listHCardPos)
        {
            if (pair.Value > 0)
            {
                bBPosCnt++;
            }
        }

        Debug.Log("EvtCard_MovePos bLimitHCardCnt:" + bLimitHCardCnt + " bBPosCnt:" + bBPosCnt);

        // The hand locks exactly when the placed count reaches _bBoardDeployCnt. Example: after a
        // 3-card deal the limit is 2, so placing the second card locks the one left in the hand.
        bool bLock = (bLimitHCardCnt == bBPosCnt) ? true : false;

        if (bLock)
        {
            foreach (OFCCard aHCard in _arrHCard)
            {
                // Only hand cards that still hold a number are locked; empty hand cards keep their
                // state.
                if (aHCard._bCardNum > 0)
                {
                    aHCard.IsLock = true;
                }
            }
        }
        else
        {
            foreach (OFCCard aHCard in _arrHCard)
            {
                // Below the limit every hand card is unlocked again, including empty ones.
                aHCard.IsLock = false;
            }
        }

        // The receiver gets true when placement is complete and false otherwise; a missing
        // receiver is not an error.
        _objCardEventObject.SendMessage("EvtCard_MovePos", bLock, SendMessageOptions.DontRequireReceiver);
    }
    #endregion
    //#} CARD
    /// <summary>
    /// Sorting에서 사용한다.
    /// </summary>
    /// <param name="listHCard"></param>
    public void SetHandListReg(List<byte> listHCard)
    {
        // Replaces any earlier hand state, so this runs for each new set of dealt cards before
        // placement starts.
        _listHCardPos.Clear();
        _listHCardNum.Clear();

        _listHCardNum.AddRange(listHCard);

        foreach (byte bCardNum in listHCard)
        {
            // 128 entries stay in the ordered list but get no position entry.
            if (bCardNum == 128)
            {
                continue;
            }

            if (_listHCardPos.ContainsKey(bCardNum))
            {
                Debug.LogError("Error Key:" + bCardNum);
            }
            else
            {
                _listHCardPos.Add(bCardNum, 0);
            }
        }

        // The requirement follows the number of distinct placeable cards: 14 requires 13 on the
        // board, 5 requires all 5, and any other count, for example 3, requires 2.
        if (_listHCardPos.Count == 14)
        {
            _bBoardDeployCnt = 13;
        }
        else if (_listHCardPos.Count == 5)
        {
            _bBoardDeployCnt = 5;
        }
        else
        {
            _bBoardDeployCnt = 2;
        }

    }





    //# OFCBottomArea.cs 에서 이관
    #region FUNCTION
    /// <summary>
    /// 카드 솔팅버튼 보이기
    /// </summary>
    /// <param name="type"></param>
    public void ShowSortButton(eCACRD_SORTTYPE type)
    {
        // Reads the map count, so the result is only correct after SetHandListReg. Example with
        // gap 75 and 5 cards: 75*5/2 + 40 = 227, to the right of the centred hand.
        int iCardCnt = _listHCardPos.Count;
        int iGapX = _iHandCardGap * iCardCnt / 2 + 40;

        switch (type)
        {
            case eCACRD_SORTTYPE.eCard_Sort_None:
                _objSortNum.SetActive(false);
                _objSortPattern.SetActive(false);
                break;
            case eCACRD_SORTTYPE.eCard_Sort_Number:
                _objSortNum.SetActive(true);
                _objSortPattern.SetActive(false);
                break;
            case eCACRD_SORTTYPE.eCard_Sort_Patten:
                _objSortNum.SetActive(false);
                _objSortPattern.SetActive(true);
                break;
        }

        // Both buttons share one position, and at most one is visible at a time.
        _objSortNum.transform.localPosition = new Vector3(iGapX, 0, 0);
        _objSortPattern.transform.localPosition = new Vector3(iGapX, 0, 0);
    }

    #region BOOLEAN
    /// <summary>
    /// 보드 카드에 카드 나누어 주기
    /// </summary>
    /// <param name="objDealer"></param>
    /// <param name="bIdx"></param>
    /// <param name="bCardNum"></param>
    /// <param name="isLock"></param>
    public void DistributtionBCard(GameObject objDealer, byte bIdx, byte bCardNum, bool isLock = true)
    {
        //해당 카드 정보를 가져온다.
        Transform trP = null;

        // These start values match SetClientPos, so a dealt card lands where the layout puts its
        // slot.
        int iBoardX = (_bClientSeat == 0) ? -150 : -154;
        byte newIdx = bIdx;
        // bIdx picks the row and newIdx the place inside it; for example, bIdx 7 becomes index 2
        // of the middle row, and bIdx 13 or more returns with no change.
        if (bIdx < 5)
        {
            trP = _trBottom;
        }
        else if (bIdx < 10)
        {
            newIdx = (byte)(bIdx - 5);
            trP = _trMiddle;
        }
        else if (bIdx < 13)
        {
            newIdx = (byte)(bIdx - 10);
            trP = _trTop;
            iBoardX = (_bClientSeat == 0) ? -75 : -77;
        }
        else
        {
            return;
        }

        // The slot shows the placeholder 128 until TurnBCard gives it a number.
        _arrBCard[bIdx].SetCard(128);
        // Parenting to the dealer at local zero puts the card on the dealer; the switch to the row
        // parent keeps that world position, so Move animates from the dealer to the slot.
        _arrBCard[bIdx].transform.parent = objDealer.transform;   //처음 위치에서 시작
        _arrBCard[bIdx].transform.localPosition = Vector3.zero;

        _arrBCard[bIdx].transform.parent = trP;
        _arrBCard[bIdx].ServerID = this.ServerID;
        _arrBCard[bIdx].bTargetPos = 0;
        _arrBCard[bIdx].IsLock = isLock;

        // Example for seat 0: bIdx 11 is top-row index 1, so x = -75 + 75 = 0.
        int iBoardXP = iBoardX + _iHandCardGap * newIdx;
        _arrBCard[bIdx].Move(new Vector3(iBoardXP, 0, 0), false);
    }

    public void DistributtionHCard(UnityEngine.GameObject objDealer, int iCardCnt,
                                            byte bIdx, byte bCardNum, bool isLock = true)
    {
        // Created under the dealer and then moved under the grid, so its start point is the
        // dealer.
        OFCCard aCard = this.CreateHandCard(objDealer);
        this._arrHCard.Add(aCard);
        aCard.name = string.Format("item_{0:00}", bIdx);
        aCard.SetCard(128);
        aCard.transform.parent = _gridHand.transform;
        aCard.transform.localScale = Vector3.one;
        aCard.ServerID = this.ServerID;
        aCard.bTargetPos = 0;
        aCard.IsLock = isLock;
        // The card shows 128 while the real number is held as its front face; when the number is
        // itself 128, Move runs without animation.
        aCard.SetFrontCard(bCardNum);

        bool isAni = true;
        if (bCardNum == 128)
        {
            isAni = false;
            aCard.SetCard(128);
        }

        // Uses the same centring formula as SetHCard, with iCardCnt as the full hand size, so
        // cards dealt one at a time line up with the final layout.
        int iHCardX = _iHandCardGap / 2 - (iCardCnt * _iHandCardGap / 2) + _iHandCardGap * bIdx;

        aCard.Move(new Vector3(iHCardX, 0, 0), isAni);
    }

    public byte GetBoardDeployCnt()
    {
        return _bBoardDeployCnt;
    }

    public List<byte> GetHCardPosList()
    {
        // Values come out in the map's enumeration order, not in the order of _listHCardNum.
        List<byte> listHPos = new List<byte>();

        foreach (KeyValuePair<byte, byte> card in _listHCardPos)
        {
            listHPos.Add(card.Value);
        }

        return listHPos;
    }

    public List<byte> GetBCardList()
    {
        // Always 13 entries in slot order, with 0 for an empty slot.
        List<byte> listPos = new List<byte>();

        foreach (OFCCard card in _arrBCard)
        {
            listPos.Add(card._bCardNum);
        }

        return listPos;
    }

    private int SortOFCCard_Name(OFCCard card1, OFCCard card2)
    {
        // Compares the object names, which are "item_NN" from creation unless a sort has renamed
        // the cards.
        return card1.gameObject.name.CompareTo(card2.gameObject.name);
    }

    private byte GetHCardPos(byte bCardNum)
    {
        byte bPos;
        // A card missing from the map, including a 128 entry, counts as not placed.
        return _listHCardPos.TryGetValue(bCardNum, out bPos) ? bPos : (byte)0;
    }

    //편성된 족보에 카드가 다 놓였는가
    public byte CheckHandCard()
    {
        // Returns 0 when no hand is registered, 1 while fewer cards are on the board than
        // _bBoardDeployCnt requires, and 2 once the requirement is met or exceeded.
        byte bDeployCnt = GetBoardDeployCnt();

        if (_listHCardNum.Count == 0)
        {
            return 0;
        }

        byte bCountPos = 0;
        foreach (byte cardNum in _listHCardNum)
        {
            if (GetHCardPos(cardNum) > 0)
            {
                bCountPos++;
            }
        }

        if (bDeployCnt > bCountPos)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    public void AutoHandCard()
    {
        // Fills empty board slots in slot order with hand cards in name order until the required
        // count is on the board, then locks the hand cards that remain.
        byte bDeployCnt = GetBoardDeployCnt();

        List<OFCCard> emptyBCardList = new List<OFCCard>();

        int i = 0;
        foreach (OFCCard bCard in _arrBCard)
        {
            if (bCard._bCardNum == 0)
            {
                emptyBCardList.Add(bCard);
            }

            i++;
        }

        // Reads cards from the grid's children rather than from _arrHCard, so only cards currently
        // under _gridHand are considered.
        OFCCard[] cards = _gridHand.GetComponentsInChildren<OFCCard>();

        //Sorting 문제...
        List<OFCCard> hCardList = new List<OFCCard>();

        foreach (OFCCard hCard in cards)
        {
            Debug.Log("AutoHandCard Name:" + hCard.gameObject.name +
                " strFrontFileName:" + hCard.strFrontFileName);

            // Hand cards already moved to the board hold 0 and are skipped.
            if (hCard._bCardNum > 0)
            {
                hCardList.Add(hCard);
            }
        }

        hCardList.Sort(SortOFCCard_Name);

        // Cards already placed count toward the requirement, so only the shortfall is placed.
        // Example: a limit of 2 with one card placed moves only the first remaining hand card.
        byte bPosCnt = 0;
        foreach (byte cardNum in this._listHCardNum)
        {
            if (GetHCardPos(cardNum) > 0)
            {
                bPosCnt++;
            }
        }

        i = 0;
        foreach (OFCCard hCard in hCardList)
        {
            byte bCardNum = hCard._bCardNum;

            if (bDeployCnt > bPosCnt)
            {
                Debug.Log("AutoHandCard bDeployCnt:" + bDeployCnt + " SpaceBoardCardNum:" + i + " CardNum:" + bCardNum);

                OFCCard bCard = emptyBCardList[i++];
                bCard.SetCard(bCardNum);

                // The hand card keeps the slot it went to and shows nothing, and the map records
                // the same 1-based position.
                hCard.bTargetPos = bCard.bBoardPos;

                hCard.SetCard(0);

                _listHCardPos[bCardNum] = bCard.bBoardPos;

                bPosCnt++;
            }
            else
            {
                hCard.IsLock = true;
            }
        }
    }

    /// <summary>
    /// Applies server positions for the first bCount dealt cards. Each card is removed from where
    /// the map puts it, either a board slot or hand index i. It is then shown and unlocked at
    /// rHCardFPos.bPos[i], and the map takes the new position.
    /// </summary>
    public void ResetHCard(DRATATIA_OFCHCardFPos rHCardFPos)
    {
        Debug.Log("UserOFCCard::ResetHCard");
        byte bBoardPos = 0;
        for (int i = 0; i < rHCardFPos.bCount; i++)
        {
            // Index i addresses both _listHCardNum and _arrHCard, so the two lists must be in the
            // same order.
            byte bCardNum = _listHCardNum[i];

            bBoardPos = GetHCardPos(bCardNum);

            Debug.Log("UserOFCCard::ResetHCard i:" + i + " CardNum:" + bCardNum + " Pos:" + bBoardPos + " => " + rHCardFPos.bPos[i]);

            //숨김
            if (bBoardPos > 0)
            {
                // Positions are 1-based, so slot bBoardPos - 1 is the one cleared.
                _arrBCard[bBoardPos - 1].SetCard((byte)0);
            }
            else
            {
                _arrHCard[i].SetCard((byte)0);
            }

            //왔어야 함.
            if (rHCardFPos.bPos[i] > 0)
            {
                _arrBCard[rHCardFPos.bPos[i] - 1].SetCard(bCardNum);
                _arrBCard[rHCardFPos.bPos[i] - 1].IsLock = false;
            }
            else
            {
                _arrHCard[i].SetCard(bCardNum);
                _arrHCard[i].IsLock = false;
            }

            _listHCardPos[bCardNum] = rHCardFPos.bPos[i];
        }
    }

    /// <summary>
    /// Follows the same steps as the other overload, reading positions from DRATATIA_OFCHCardPos.
    /// </summary>
    public void ResetHCard(DRATATIA_OFCHCardPos rHCardPos)
    {
        Debug.Log("UserOFCCard::ResetHCard");
        byte bBoardPos = 0;
        for (int i = 0; i < rHCardPos.bCount; i++)
        {
            byte bCardNum = _listHCardNum[i];

            bBoardPos = GetHCardPos(bCardNum);

            Debug.Log("UserOFCCard::ResetHCard i:" + i + " CardNum:" + bCardNum + " Pos:" + bBoardPos + " => " + rHCardPos.bPos[i]);

            //숨김
            if (bBoardPos > 0)
            {
                _arrBCard[bBoardPos - 1].SetCard((byte)0);
            }
            else
            {
                _arrHCard[i].SetCard((byte)0);
            }

            //왔어야 함.
            if (rHCardPos.bPos[i] > 0)
            {
                _arrBCard[rHCardPos.bPos[i] - 1].SetCard(bCardNum);
                _arrBCard[rHCardPos.bPos[i] - 1].IsLock = false;
            }
            else
            {
                _arrHCard[i].SetCard(bCardNum);
                _arrHCard[i].IsLock = false;
            }

            _listHCardPos[bCardNum] = rHCardPos.bPos[i];
        }
    }

    //언더카드
    //위치정보 클리어 필요
    public byte UnderCard()
    {
        // Returns every dealt card to the hand: board slots holding one are cleared, hand card i
        // gets card i back unlocked, and then all positions are set to 0. The result is the number
        // of dealt cards.
        byte i = 0;
        byte bBoardPos = 0;

        foreach (byte bCardNum in _listHCardNum)
        {
            bBoardPos = GetHCardPos(bCardNum);
            if (bBoardPos > 0)
            {
                _arrBCard[bBoardPos - 1].SetCard(0);
            }

            _arrHCard[i].SetCard(bCardNum);
            _arrHCard[i].IsLock = false;
            i++;
        }

        foreach (byte bCardNum in _listHCardNum)
        {
            // Positions are reset in a second pass, after every card has been redrawn.
            _listHCardPos[bCardNum] = 0;
        }

        return (byte)(_listHCardNum.Count);
    }

    /// <summary>
    /// KEY_VOID_2
    /// </summary>
    public void ResetPosBoardCard()
    {
        // Packs each row to the left without moving any card to another row. Example: a first row
        // with cards in slots 1 and 3 ends with them in slots 0 and 1, and slots 2 to 4 empty.
        List<byte> upCard = new List<byte>();
        List<byte> midCard = new List<byte>();
        List<byte> downCard = new List<byte>();

        for (int i = 0; i < 13; i++)
        {
            byte bCardNum = _arrBCard[i]._bCardNum;

            if (bCardNum > 0)
            {
                if (i < 5)
                {
                    upCard.Add(bCardNum);
                }
                else if (i < 10)
                {
                    midCard.Add(bCardNum);
                }
                else
                {
                    downCard.Add(bCardNum);
                }
            }
        }

        // Unfilled entries stay 0, so the final loop clears every slot after the packed cards.
        byte[] bPosCard = new byte[13];

        int index = 0;
        foreach (byte bCardNum in upCard)
        {
            bPosCard[index++] = bCardNum;
        }

        index = 5;
        foreach (byte bCardNum in midCard)
        {
            bPosCard[index++] = bCardNum;
        }

        index = 10;
        foreach (byte bCardNum in downCard)
        {
            bPosCard[index++] = bCardNum;
        }

        for (int i = 0; i < 13; i++)
        {
            _arrBCard[i].SetCard(bPosCard[i]);
        }
    }

    /// <summary>
    /// HandOFCCard.SetHandPos 받은 정보로 보낸다.
    /// </summary>
    /// <param name="bHandPos"></param>
    /// <param name="bBoardPos"></param>
    /// <param name="isLock"></param>
    public void MoveHandCard(byte bHandPos,
                                          byte bBoardPos, bool isLock)
    {
        // Moves hand card bHandPos to bBoardPos (1-based, 0 for the hand). The previous bTargetPos
        // gives the source: nonzero means the card sits on that board slot, zero means it is still
        // in the hand.
        byte bPreBoardPos = _arrHCard[bHandPos].bTargetPos;
        byte bTargetPos = bBoardPos;
        byte bCardNum = _arrHCard[bHandPos]._bCardNum;

        // Target and map change before any animation, so lookups see the new position at once.
        _arrHCard[bHandPos].bTargetPos = bTargetPos;
        _listHCardPos[bCardNum] = bTargetPos;

        if (bPreBoardPos > 0)//보드에 카드가 놓여져 있었다.
        {
            if (bBoardPos > 0)//목표 위치에 보드 카드
            {
                // The source sprite hides at once, and the destination only receives the number
                // when the MoveTo animation ends.
                _arrBCard[bPreBoardPos - 1]._sprCard.enabled = false;
                _arrBCard[bBoardPos - 1].IsLock = isLock;

                MoveTo(_arrBCard[bPreBoardPos - 1].transform,
                    _arrBCard[bBoardPos - 1].transform,
                    bCardNum);
            }
            else
            {
                _arrBCard[bPreBoardPos - 1]._sprCard.enabled = false;
                _arrHCard[bHandPos].IsLock = isLock;

                MoveTo(_arrBCard[bPreBoardPos - 1].transform,
                        _arrHCard[bHandPos].transform,
                        bCardNum);
            }
        }
        else //손에 있는 카드를 보드로       
        {
            // When both positions are 0 only the stored target and the map change, and no card
            // moves.
            if (bBoardPos > 0)//목표 위치에 보드 카드
            {
                _arrHCard[bHandPos]._sprCard.enabled = false;
                _arrBCard[bBoardPos - 1].IsLock = isLock;

                MoveTo(_arrHCard[bHandPos].transform,
                   _arrBCard[bBoardPos - 1].transform,
                   bCardNum);
            }
            else
            {
                //안움직임
            }
        }
    }

    private void MoveTo(Transform trSParent, Transform trEParent, byte bCardNum)
    {
        // GameManager supplies the sprite name for the card number.
        string strFileName = GameManager.Instance.GetCardFileName(bCardNum, false);

        GameObject objMoveCard = NGUITools.AddChild(trSParent.gameObject, _refMoveCard);
        // The card number is stored as the object name, and IEFinishedMoveTmp parses it back when
        // the move ends.
        objMoveCard.name = string.Format("{0}", bCardNum);
        objMoveCard.transform.localPosition = Vector3.zero;

        UISprite sprMove = objMoveCard.GetComponent<UISprite>();
        sprMove.spriteName = strFileName;

        // Reparenting keeps the world position, so the local position now holds the offset from
        // the destination, which the tween runs down to zero.
        objMoveCard.transform.parent = trEParent;

        TweenPosition tpos = objMoveCard.GetComponent<TweenPosition>();
        tpos.from = objMoveCard.transform.localPosition;
        tpos.to = Vector3.zero;
        tpos.duration = _fCardMoveTime;

        // Started by name, so the coroutine gets the temporary object as its one argument.
        StartCoroutine("IEFinishedMoveTmp", objMoveCard);
    }

    IEnumerator IEFinishedMoveTmp(GameObject obj)
    {
        yield return new WaitForSeconds(_fCardMoveTime);

        byte bCardNum = byte.Parse(obj.name);

        // The destination transform must carry an OFCCard; it receives the number after the move
        // time, and the temporary card is then destroyed.
        obj.transform.parent.gameObject.GetComponent<OFCCard>().SetCard(bCardNum);
        GameObject.Destroy(obj);
    }

    public void SetHandHi(byte bBoardPos, DRATATIA_OFC_CardHand rCardHand)
    {
        // A point value of 0 hides the score label.
        if (rCardHand.bHandPoint > 0)
        {
            SetScore(bBoardPos,
                string.Format("{0}", rCardHand.bHandPoint));
        }
        else
        {
            SetScore(bBoardPos, string.Empty);
        }

        if (rCardHand.dwPKHandHi >= 0)
        {
            // bBoardPos 0, 1 or 2 selects row start 0, 5 or 10, and bCardHi holds indices inside
            // that row. Example: bBoardPos 1 with bCardHi[0] = 2 reads slot 7.
            byte bCardPosIndex = 0;

            if (bBoardPos == 1)
            {
                bCardPosIndex = 5;
            }
            else if (bBoardPos == 2)
            {
                bCardPosIndex = 10;
            }

            string strCardNumber = string.Format("{0}", GameManager.Instance.GetCardNumber(_arrBCard[bCardPosIndex + rCardHand.bCardHi[0]]._bCardNum));

            // For these two hand codes a second rank is appended, read from bCardHi[2] or
            // bCardHi[3].
            if (rCardHand.dwPKHandHi == 16) //원페어의 경우
            {
                strCardNumber = string.Format("{0}, {1}", strCardNumber,
                    GameManager.Instance.GetCardNumber(_arrBCard[bCardPosIndex + rCardHand.bCardHi[2]]._bCardNum));
            }
            else if (rCardHand.dwPKHandHi == 256) //투페어의 경우
            {
                strCardNumber = string.Format("{0}, {1}", strCardNumber,
                    GameManager.Instance.GetCardNumber(_arrBCard[bCardPosIndex + rCardHand.bCardHi[3]]._bCardNum));
            }

            // GetStringJokbo turns the hand code into text, which is placed after the rank text.
            string strJoHaebo = string.Format("{0}", GameManager.Instance.GetStringJokbo(rCardHand.dwPKHandHi, 6));

            string strHandHi = string.Format("{0} {1}", strCardNumber, strJoHaebo);
            SetHandHi(bBoardPos, strHandHi);
        }
        else
        {
            SetHandHi(bBoardPos, string.Empty);
        }
    }

    /// <summary>
    /// 족보 정보 세팅
    /// </summary>
    /// <param name="bBoardPos"></param>
    /// <param name="str"></param>
    public void SetHandHi(byte bBoardPos, string str)
    {
        // An empty string hides the label and any other string shows it; SetScore follows the same
        // rule.
        if (str.Length > 0)
        {
            _lblHandHi[bBoardPos].gameObject.SetActive(true);
        }
        else
        {
            _lblHandHi[bBoardPos].gameObject.SetActive(false);
        }

        _lblHandHi[bBoardPos].text = str;
    }

    /// <summary>
    /// 점수 세팅
    /// </summary>
    /// <param name="bBoardPos"></param>
    /// <param name="str"></param>
    public void SetScore(byte bBoardPos, string str)
    {
        // bBoardPos indexes the three score labels directly, so it must be 0, 1 or 2.
        if (str.Length > 0)
        {
            _lblScore[bBoardPos].gameObject.SetActive(true);
        }
        else
        {
            _lblScore[bBoardPos].gameObject.SetActive(false);
        }

        _lblScore[bBoardPos].text = str;
    }

    /// <summary>
    /// 반칙
    /// </summary>
    public void SetEventFoul()
    {
        // Only shows the crash object; Init and ResetGame hide it again.
        _objCrash.SetActive(true);
    }

    /// <summary>
    /// 특수 이벤트
    /// </summary>
    /// <param name="bEvent"></param>
    public void SetEvent(sbyte bEvent)
    {
        // Each case sets the first frame name and the animation prefix together, so the still
        // frame and the animation come from the same set.
        UISprite spr = _objEvent.GetComponent<UISprite>();
        UISpriteAnimation ani = _objEvent.GetComponent<UISpriteAnimation>();
        switch (bEvent)
        {
            case 0: //파울
                _objEvent.SetActive(true);
                spr.spriteName = "ani_foul01";
                ani.namePrefix = "ani_foul0";
                _isFantasylandEffect = false;
                break;
            case 1: //스쿱 패배
                _objEvent.SetActive(true);
                spr.spriteName = "ani_scoop_lose01";
                ani.namePrefix = "ani_scoop_lose0";
                _isFantasylandEffect = false;
                break;
            case 2: //스쿱 승리
                _objEvent.SetActive(true);
                spr.spriteName = "ani_scoop_win01";
                ani.namePrefix = "ani_scoop_win0";
                _isFantasylandEffect = false;
                break;
            case 3: //판타지랜드
                _objEvent.SetActive(true);
                spr.spriteName = "ani_fantasyland01";
                ani.namePrefix = "ani_fantasyland0";
                _isFantasylandEffect = true;
                break;
            // Any other value, such as the -1 used by Init and ResetGame, hides the effect.
            default:
                _objEvent.SetActive(false);
                _isFantasylandEffect = false;
                break;
        }
    }
    #endregion BOOLEAN
    #endregion FUNCTION
}
