/*
 * Fills the player-info popup's labels from the login data in GlobalData, using StringPack format
 * strings. SetMyInfo runs again each time the popup is enabled. The win-money label is filled only
 * when SetIncomeAccount is called.
 */
using UnityEngine;
using static Define;

public class MyInfoPop : MonoBehaviour {

    public UILabel lblNickName;                     // 닉네임
    public UILabel lblLevel;                        // 레벨
    public UILabel lblAccount;                      // 계정 별 기준 보유 금액
    public UILabel lblWinMoney;                     // 본인 계정기준 획득 금액( 수익 )
    public UILabel lblWinRate;                      // 승률
    public UILabel lblTournaWin;                    // 토너 우승(회 누적)

    void OnEnable()
    {
        SetMyInfo();
    }

    public void SetMyInfo()
    {
        lblNickName.text = GlobalData.GetDBLoginInfo().osNickName;
        lblLevel.text = string.Format(StringPack.GetString("MYINFO_LEVEL"), GlobalData.GetDBLoginInfo().bUserLevel);
        // The balance shown is the account total plus the play-money total, formatted by
        // GameManager.
        long lAllMoney = GlobalData.GetDBLoginInfo().n64TotalAccount + GlobalData.GetDBLoginInfo().n64TotalPlayMoney;
        lblAccount.text = string.Format(StringPack.GetString("MYINFO_ACCOUNT_STATE"), GameManager.Instance.ToStringMoney(lAllMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
        lblWinRate.text = string.Format(StringPack.GetString("MYINFO_WIN_RATE"), GlobalData.WinRate);
        lblTournaWin.text = string.Format(StringPack.GetString("MYINFO_TOURN_WIN"), GlobalData.TournaWinCnt);
    }

    public void SetIncomeAccount(long lIncomeMoney)
    {
        long lTemp = lIncomeMoney;
        // Writes the sign separately and formats only the magnitude: -1500 becomes the label text,
        // " - " and the formatted 1500. Zero takes the " + " branch.
        if(lTemp < 0)
        {
            lTemp = -lTemp;
            lblWinMoney.text = StringPack.GetString("MYINFO_CURRENT_WIN_MONEY") + string.Format(" - {0}", (GameManager.Instance.ToStringMoney(lTemp, Define.eMoneyType.MONEY_DEFAULT, true, false, true)));
        }
        else
        {
            lblWinMoney.text = StringPack.GetString("MYINFO_CURRENT_WIN_MONEY") + string.Format(" + {0}", (GameManager.Instance.ToStringMoney(lTemp, Define.eMoneyType.MONEY_DEFAULT, true, false, true)));
        }
        
    }
}
