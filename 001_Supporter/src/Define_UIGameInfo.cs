/*
 * An in-game info panel that shows a win/lose record and a signed, colored running chip total.
 * Subclasses change the money formatting, show a password or room number, or swap the record text.
 */
using UnityEngine;


public class UIGameInfo : MonoBehaviour
{
    public UILabel _lblRecord;
    public UILabel _lblAccumulateChip;
    public Color _colAdd;
    public Color _colMinus;

    public virtual void SetWinLose(int __iWin, int __ILose)
    {
        _lblRecord.text = string.Format(StringPack.GetString("STRING_PRIVATE_INGAME_WIN_LOSE_FORMAT"), __iWin, __ILose);
    }

    public void SetAccumulateChip(long __lChip)
    {
        Color col = Color.white;
        string strMoney = string.Empty;

        // A positive total gets _colAdd and a plus, a negative one gets _colMinus and a minus, and
        // zero stays white with no sign. GetStringMoney formats the absolute value, so -3000
        // becomes a minus followed by the formatted 3000 rather than a doubled sign.
        if (0 < __lChip)
        {
            col = _colAdd;
            strMoney = "+";
        }
        else if (0 > __lChip)
        {
            col = _colMinus;
            strMoney = "-";
        }

        strMoney += GetStringMoney(__lChip); // "+3000M"
        string strMsg = string.Format("{0}", strMoney);

        _lblAccumulateChip.color = col;
        _lblAccumulateChip.text = strMsg;
    }

    public virtual string GetStringMoney(long __lMoney)
    {
        if (__lMoney < 0)
        {
            __lMoney = -__lMoney;
        }
        return GameManager.Instance.ToStringMoney(__lMoney, Define.eMoneyType.MONEY_DEFAULT);
    }

    /// <summary>
    /// Does nothing in the base class; UIFreeGameInfo overrides it to show the room number.
    /// </summary>
    public virtual void SetRoomNum(int __iNo)
    {
        ;
    }

    public virtual void SetPassword(string __strPassword)
    {
        ;
    }
}

public class UIPrivateGameInfo : UIGameInfo
{
    public UILabel _lblPassword;
    public override void SetPassword(string __strPassword)
    {
        _lblPassword.text = __strPassword;
    }
}

public class UIPrivateGameInfo_Gold : UIGameInfo
{
    /// <summary>
    /// Strips the sign as the base does, but formats the full amount with the gold money type.
    /// </summary>
    public override string GetStringMoney(long __lMoney)
    {
        if (__lMoney < 0)
        {
            __lMoney = -__lMoney;
        }
        return GameManager.Instance.ToStringMoney_FullExp(__lMoney, Define.eMoneyType.MONEY_GOLD);
    }
}

public class UIFreeGameInfo : UIGameInfo
{
    public UILabel _lblRoomNo;
    public override void SetRoomNum(int __iNo)
    {
        string strFormat = string.Format(StringPack.GetString("STRING_HEADSUP_TABLE_NO"), __iNo);
        _lblRoomNo.text = strFormat;
    }

    /// <summary>
    /// Uses the head-up hand count format in place of the win/lose format.
    /// </summary>
    public override void SetWinLose(int __iWin, int __ILose)
    {
        _lblRecord.text = string.Format(StringPack.GetString("STRING_HEADSUP_HAND_COUNT"), __iWin, __ILose);
    }
}
