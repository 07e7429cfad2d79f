/*
 * Shows the entry fee confirmation for a gold or voucher registration and sends the registration
 * request when confirmed. The caller activates the object and then calls SetRegisterGold or
 * SetRegisterVoucher, which store the tournament number, buy-in and start gold and refresh the
 * labels. The double buy-in toggle is the one shared input: the labels are recomputed whenever it
 * changes, and OnClick_OK turns it and the registration type into the option byte sent to the
 * server.
 */
using UnityEngine;

/*
 * 골드 참가 또는 티켓 참가 시 참가비를 확인하는 팝업
 */
public class RegsterGoldPopup : MonoBehaviour
{

    /// <summary>
    /// The registration path this popup was opened for; it decides both the buy-in label format and
    /// the option value sent.
    /// </summary>
    private enum eRegist_Type
    {
        Regist_Gold = 0,
        Regist_Voucher,
    }

    public UILabel _lblAccountGold;
    public UILabel _lblBuyin;
    public UILabel _lblStartGold;

    public UIToggle _tglDoubleBuyin;

    private eRegist_Type _RegistType;
    private int _iTournaNo;
    private uint _dwBuyin;
    private uint _dwStartGold;
    /// <summary>
    /// The double buy-in toggle can be clicked only when the option check on __bOptionType passes
    /// and the buy-in is nonzero.
    /// </summary>
    public void SetRegisterGold(int __iTournaNo, byte __bOptionType, uint __dwBuyin, uint __dwStartGold)
    {
        _RegistType = eRegist_Type.Regist_Gold;
        _iTournaNo = __iTournaNo;
        _dwBuyin = __dwBuyin;
        _dwStartGold = __dwStartGold;

        if (false == Define.BITCOMPARE(__bOptionType, 4u) || __dwBuyin == 0)
        {
            // The collider is disabled and a toggle value left over from an earlier opening
            // is cleared, so it does not double the labels or the request option.
            _tglDoubleBuyin.value = false;
            _tglDoubleBuyin.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            _tglDoubleBuyin.GetComponent<BoxCollider>().enabled = true;
        }

        Update_Label();
    }

    /// <summary>
    /// Unlike SetRegisterGold, this leaves the double toggle's value and collider as they are, so
    /// the labels follow whatever toggle state is current.
    /// </summary>
    public void SetRegisterVoucher(int __iTournaNo, byte __bOptionType, uint __dwBuyin, uint __dwStartGold)
    {
        _RegistType = eRegist_Type.Regist_Voucher;
        _iTournaNo = __iTournaNo;
        _dwBuyin = __dwBuyin;
        _dwStartGold = __dwStartGold;
        
        Update_Label();
       
    }

    public void OnClickToglle_DoubleBuyin()
    {
        bool selected = UIToggle.current.value;
        Debug.Log("OnClickToglle_DoubleBuyin :" + selected.ToString());

        Update_Label();
    }

    #region update_label
    private void Update_Label()
    {
        _lblAccountGold.text = GameManager.Instance.ToStringMoney(GlobalData.lAccountGold, Define.eMoneyType.MONEY_GOLD);
        bool toggle_double = _tglDoubleBuyin.value;
        // Both doublings use the toggle, e.g. start gold 5000 shows as 10000 when it is on.
        long sum_gold = _dwStartGold * (toggle_double == true ? 2 : 1);

        if (_RegistType == eRegist_Type.Regist_Gold)
        {
            long sum_buyin = _dwBuyin * (toggle_double == true ? 2 : 1);
            // The parenthesised part is a tenth of the undoubled buy-in with integer division,
            // e.g. buy-in 1005 with the toggle on shows "2010 +(100)".
            _lblBuyin.text = string.Format("{0} +({1})", GameManager.Instance.ToStringMoney(sum_buyin, Define.eMoneyType.MONEY_GOLD), GameManager.Instance.ToStringMoney(_dwBuyin / 10, Define.eMoneyType.MONEY_GOLD));
        }
        else
        {
            string voucher_text = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_TOURNAMENT47"), GameManager.Instance.ToStringMoney(_dwBuyin, Define.eMoneyType.MONEY_GOLD));

            if (toggle_double == true)
                voucher_text += " + " + GameManager.Instance.ToStringMoney(_dwBuyin, Define.eMoneyType.MONEY_GOLD);

            _lblBuyin.text = voucher_text;
        }

        _lblStartGold.text = GameManager.Instance.ToStringMoney(sum_gold, Define.eMoneyType.MONEY_TOURNA);

    }
    #endregion

    #region btn event
    public void OnClick_OK()
    {
        Debug.Log("OnClick_OK");
        // Gold registration sends 1, or 2 when doubled; voucher registration sends 3, or 4 when
        // doubled.
        int option = 0;

        if(_RegistType == eRegist_Type.Regist_Gold)
        {
            option = _tglDoubleBuyin.value == true ? 2 : 1;
        }
        else
        {
            option = _tglDoubleBuyin.value == true ? 4 : 3;
        }
        SendPacketManager.Send_LMCS_TLRegistrationReq(_iTournaNo, (byte)option);

        TrackingManager.Instance.InAppEvent("gold_tourney_reg");
    }

    public void OnClick_Close()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
