/*
 * Fills one row of the safe-box history from a history record. It sets a background stripe based
 * on row order, a formatted date, the amount, and a deposit or withdraw icon with its label.
 */
using UnityEngine;

public class SafeBox_History_ListItem : MonoBehaviour
{
    [SerializeField] GameObject _spr_BG;
    [SerializeField] UILabel _lbl_Date;
    [SerializeField] UILabel _lbl_State;
    [SerializeField] UISprite _spr_StateIcon;
    [SerializeField] UILabel _lbl_Money;

    public void Set_Data(int __order, MS_SafeBoxHistory __data)
    {
        // Even order values hide the background, so with consecutive orders every other row is
        // shaded.
        if ((__order & 1) == 0)
        {
            _spr_BG.SetActive(false);
        }

        _lbl_Date.text = __data.bankingDate + "";
        // The timestamp is read as seconds, cast to int, and added to the Unix epoch shifted by
        // nine hours. The shown time therefore uses that fixed offset rather than the device's
        // time zone, and this formatted text replaces the raw value written just above.
        int date = (int)__data.bankingDate;
        
        System.DateTime result = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(date);
        _lbl_Date.text = string.Format(StringPack.GetString("STRING_SAFESYSTEM_CHIP_LIST_TIME"), result.Year, result.Month, result.Day, result.Hour, result.Minute);

        _lbl_Money.text = GameManager.Instance.ToStringMoney(__data.n64BankingAmount, Define.eMoneyType.MONEY_DEFAULT, true, false, true);

        // 입금/출금 구분
        string spriteName = "";
        // A type that is neither IN nor OUT leaves the sprite name empty and keeps whatever state
        // text the row already had.
        if ((int)Define.eBankingType.IN == __data.bBankingType)
        {
            spriteName = "safe_icon_status_deposit";
            _lbl_State.text = StringPack.GetString("STRING_SAFESYSTEM_CHIP_IN");
        }
        else if ((int)Define.eBankingType.OUT == __data.bBankingType)
        {
            spriteName = "safe_icon_status_withdraw";
            _lbl_State.text = StringPack.GetString("STRING_SAFESYSTEM_CHIP_OUT");
        }
        _spr_StateIcon.spriteName = spriteName;
    }
}
