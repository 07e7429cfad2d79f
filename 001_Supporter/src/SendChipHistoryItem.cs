/*
 * Fills one history row with the date in local time, the amount, the direction and the other
 * party's name. The row is white when the local user sent the chips and orange when the local user
 * received them.
 */
using UnityEngine;

public class SendChipHistoryItem : cUIScrollListBase
{
    [SerializeField]
    UILabel _lblDate;
    [SerializeField]
    UILabel _lblType;
    [SerializeField]
    UILabel _lblAmount;
    [SerializeField]
    UILabel _lblNickName;

    void Start ()
    {
	}

    public void SetChipInfo(SendChipHistoryData data)
    {
        // The stored date has unspecified kind, which ToLocalTime treats as UTC before shifting it
        // to the device's time zone.
        _lblDate.text = data._date.ToLocalTime().ToString("yyyy/MM/dd HH:mm");
        _lblAmount.text = GameManager.Instance.ToStringMoney(data._amount, Define.eMoneyType.MONEY_DEFAULT);

        Color _col;

        // Rows where someone else is the sender fall into the received branch and show the
        // sender's name.
        if(data._sendusn == GlobalData.g_iMyUserNo)
        {
            _lblType.text = StringPack.GetString("LOBBY_SENDCHIP_SENDER");
            _lblNickName.text = data._recvname;
            _col = new Color32(255, 255, 255, 255);
        }
        else
        {
            _lblType.text = StringPack.GetString("LOBBY_SENDCHIP_RECEIVER");
            _lblNickName.text = data._sendname;
            _col = new Color32(255, 175, 3, 255);
        }

        _lblDate.color = _col;
        _lblAmount.color = _col;
        _lblType.color = _col;
        _lblNickName.color = _col;
    }
}
