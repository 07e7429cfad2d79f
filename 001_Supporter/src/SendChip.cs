/*
 * Lets the user pick a receiver and an amount of chips, then sends a transfer-check packet to the
 * lobby server. Amounts are kept in MONEY_UNIT units. InitSendChip reads the account, limits the
 * sendable range to MIN_CHIP_TRANSFER..MAX_CHIP_TRANSFER units and resets the slider. SetUserInfo
 * records the receiver and starts CheckLoginUser, which turns on the send button only if the
 * receiver is logged in and the minimum is affordable. The slider and the plus/minus buttons keep
 * _lSendMoney and the slider value in step, and OnSendChipClick converts the chosen units back to
 * raw money.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#region Transmit
public class SendChip : MonoBehaviour
{
    public SelectReceiver _SelectReceiver;
    public GameObject _goSendChipHistory;

    public GameObject _objFace;
    public UITexture _texFace;
    public UILabel _lblNickName;
    public UISprite _sprOn;
    public UILabel _lblAvailableChip;
    public UILabel _lblSendChip;
    public UISlider _sliderSendChip;
    public UIButton _btnSendChip;

    /// <summary>
    /// -1 means no receiver has been chosen; InitSendChip resets it and SetUserInfo sets it.
    /// </summary>
    int _nUserNo = -1;
    /// <summary>
    /// Amount to send, in MONEY_UNIT units rather than raw money.
    /// </summary>
    long _lSendMoney = 10;
    /// <summary>
    /// Largest sendable amount in units: the account divided by MONEY_UNIT, capped at
    /// MAX_CHIP_TRANSFER.
    /// </summary>
    long _lMoney = 0;
    /// <summary>
    /// The plus/minus buttons set this to false so that the next OnSliderChange skips recomputing
    /// the amount from the slider value they just set.
    /// </summary>
    bool _isScrollAuto = true;
    /// <summary>
    /// False when the account holds fewer than MIN_CHIP_TRANSFER units; the slider and the buttons
    /// then do nothing.
    /// </summary>
    bool _isScrollControl = true;

    const long MAX_CHIP_TRANSFER = 10000;
    const long MIN_CHIP_TRANSFER = 10;
    const long MONEY_UNIT = 1000000;

    void Start ()
    {
        Debug.Log("SendChip Start");
	}

    void OnDisable()
    {
        Debug.Log("SendChip OnDisable");
    }

    void OnEnable()
    {
        Debug.Log("SendChip OnEnable");

        InitSendChip();
    }

	void Update ()
    {
	}

    public void SetUserInfo(Texture tex, int nUserNo, string strNick)
    {
        _objFace.SetActive(true);

        if (tex != null)
        {
            _texFace.mainTexture = tex;
        }
        else
        {
            Singleton<AvatarManager>.Instance.EnqueueReadyAvata(nUserNo, _texFace);
        }

        _nUserNo = nUserNo;
        _lblNickName.text = strNick;

        StartCoroutine("CheckLoginUser");
    }

    public void InitSendChip()
    {
        _nUserNo = -1;
        _lSendMoney = MIN_CHIP_TRANSFER;
        _isScrollControl = true;

        _objFace.SetActive(false);

        _lblNickName.text = null;
        _sliderSendChip.value = 0;

        long lAccount = GlobalData.GetDBLoginInfo().n64TotalAccount;

        _lblAvailableChip.text = GameManager.Instance.ToStringMoney(lAccount, Define.eMoneyType.MONEY_DEFAULT);

        // An account of 25,000,000 becomes 25 units, so sends range from 10 to 25. An account of
        // 5,000,000 becomes 5, which is below the minimum, so the controls lock at zero.
        lAccount /= MONEY_UNIT;

        if (_lSendMoney > lAccount)
        {
            _isScrollControl = false;

            _lSendMoney = 0;
            SetSendMoney(0);
        }
        else
        {
            SetSendMoney(_lSendMoney);
        }

        if (lAccount > MAX_CHIP_TRANSFER)
        {
            lAccount = MAX_CHIP_TRANSFER;
        }
        _lMoney = lAccount;

        // Stays disabled until CheckLoginUser confirms the receiver.
        _btnSendChip.isEnabled = false;
    }

    void SetSendMoney(long lMoney)
    {
        lMoney *= MONEY_UNIT;
        _lblSendChip.text = GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT);
    }

    IEnumerator CheckLoginUser()
    {
        string id = GlobalData.GetDBLoginInfo().nUserNo.ToString();
        string whisper = GlobalData.GetDBLoginInfo().szLoginToken;
        // The request carries only the first 32 characters of the login token.
        whisper = whisper.Substring(0, 32);

        string url = string.Format("{0}/api/mem/userLoginChecker.asp?checkerUSN={1}&checkerLoginToken={2}&userUSN={3}", GlobalDefine.szApiUrl, id, whisper, _nUserNo);
        Debug.Log("CheckLoginUser UserNo:" + _nUserNo);
        using (WWW www = new WWW(url))
        {
            yield return www;

            Debug.Log("CheckLoginUser Result:" + www.text);

            SimpleJSON.JSONNode jsonObject = SimpleJSON.JSON.Parse(www.text);

            if (jsonObject != null)
            {
                bool isSuccess = (bool)jsonObject[0]["login_check"].AsBool;

                Debug.Log("Robin Version Check:" + isSuccess);

                if (isSuccess)
                {
                    // Sending also needs at least MIN_CHIP_TRANSFER units available. With too
                    // little, the online marker still shows but the button stays off.
                    if(MIN_CHIP_TRANSFER <= _lMoney)
                        _btnSendChip.isEnabled = true;

                    _sprOn.enabled = true;
                }
                else
                {
                    _btnSendChip.isEnabled = false;
                    _sprOn.enabled = false;
                }
            }
        }

        yield return null;
    }

    public void OnUserClick()
    {
    
    }

    public void OnSliderChange()
    {
        if(!_isScrollControl)
            return;

        if(!_isScrollAuto)
        {
            _isScrollAuto = true;
            return;
        }

        float fAve = _sliderSendChip.value;

        if(_lMoney > MIN_CHIP_TRANSFER)
        {
            // Maps the slider's 0..1 range onto MIN_CHIP_TRANSFER.._lMoney. With _lMoney 110 and a
            // value of 0.5: (110-10)*0.5 = 50, plus 10 gives 60 units.
            long lSendMoney = (long)((_lMoney - MIN_CHIP_TRANSFER) * fAve);

            _lSendMoney = lSendMoney + MIN_CHIP_TRANSFER;

            // Snaps the far end to exactly _lMoney so that float rounding in the product cannot
            // leave the maximum one unit short.
            if (fAve == 1.0f)
            {
                _lSendMoney = _lMoney;
            }

            SetSendMoney(_lSendMoney);
        }
    }

    public void OnPlusClick()
    {
        if(!_isScrollControl)
            return;

        _isScrollAuto = false;

        // Steps up one unit, clamped to _lMoney, and moves the slider to the matching fraction; 60
        // of 110 gives (60-10)/(110-10) = 0.5.
        long lSendMoney = _lSendMoney + 1;

        if(lSendMoney > _lMoney)
            lSendMoney = _lMoney;

        float fAve = (float)(lSendMoney - MIN_CHIP_TRANSFER) / (float)(_lMoney - MIN_CHIP_TRANSFER);
        
        Debug.Log("Plus fAve:" + fAve + " lSendMoney" + lSendMoney + " _lMoney" + _lMoney);

        _lSendMoney = lSendMoney;
        _sliderSendChip.value = fAve;
        SetSendMoney(_lSendMoney);
    }

    public void OnMinusClick()
    {
        if(!_isScrollControl)
            return;

        _isScrollAuto = false;

        // Steps down one unit, never going below MIN_CHIP_TRANSFER.
        long lSendMoney = _lSendMoney - 1;

        if(lSendMoney < MIN_CHIP_TRANSFER)
            lSendMoney = MIN_CHIP_TRANSFER;

        _lSendMoney = lSendMoney;

        float fAve = (float)(lSendMoney - MIN_CHIP_TRANSFER) / (float)(_lMoney - MIN_CHIP_TRANSFER);

        Debug.Log("Plus fAve:" + fAve + " lSendMoney" + lSendMoney + " _lMoney" + _lMoney);

        _sliderSendChip.value = fAve;
        SetSendMoney(_lSendMoney);
    }

    public void OnReceiverSearch()
    {
        _SelectReceiver.SetEnable(true);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    public void OnSendChipClick()
    {
        Debug.Log("OnSendChipClick");

        LMCS_CheckChipsTransferReq packReq = new LMCS_CheckChipsTransferReq();

        packReq.HWord = (ushort)Define.CS_LMCS_MESSAGE.HWORD_CHIPS_TRANSFER_REQ;
        packReq.LWord = (ushort)Define.CS_LMCS_CHIPS_TRANSFER_MESSAGE.LWORD_CHECK_CHIP_TRANSFER_REQ;

        packReq.nRecverUserNo = _nUserNo;
        // Converts units back to raw money; 60 units sends 60,000,000.
        packReq.n64TransferMoney = _lSendMoney * MONEY_UNIT;

        NetworkManager.SendPacketToLobby(packReq);
        Debug.Log("LMCS_ChipsTransferReq _nUserNo:" + _nUserNo + " n64TransferMoney:" + _lSendMoney);

        OnClose();
    }

    public void OnClickHistory()
    {
        _goSendChipHistory.SetActive(true);
    }
}
#endregion
