/*
 * Fetches the user's daily chip limit from a web API and shows it in this popup. SetData builds
 * the request from the stored user number and login token and queues it with DownManager, naming
 * the success and failure handlers by string, so renaming CBApiDailyLossLimit breaks that link.
 * The success handler parses the JSON, fills the maximum, remaining and difference labels, and
 * copies both limits into GlobalData.
 */
using UnityEngine;
using SimpleJSON;

public class DayLimitChips : PopupBase
{
	public UILabel _lblMaxLimit;
    public UILabel _lblChangeChip;
    public UILabel _lblRemain;
	public override void ClosePopup()
	{
		base.ClosePopup();
	}

    public void SetData()
    {
        string szParam = string.Format("usn={0}&loginToken={1}"
                    , GlobalData.g_iMyUserNo
                    , GlobalData.GetDBLoginInfo().szLoginToken);

        string szReqUrl = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, szParam);

        DownManager.Add(EDownManagerType.API, szReqUrl, false, this.gameObject, "CBApiDailyLossLimit", "CBApiFailDailyLossLimit");
    }

    void CBApiDailyLossLimit(CDownManagerItem item)
    {
        string Api = item.objDownloaded as string;

        Debug.Log(string.Format("CBApiDailyLossLimit => {0}", Api));

        var jsonObj = JSONNode.Parse(Api);
        // On text that cannot be parsed, the handler returns and the labels keep whatever they
        // showed before.
        if (jsonObj == null)
        {
            return;
        }
        JSONNode jsonLimitData = jsonObj["LOSS_LIMIT_REMAIN"];
        if (jsonLimitData != null)
        {
            // Only the first array element is read, and the cast to long drops any fractional part
            // of the double.
            long lUserDayLimitChips = (long)jsonLimitData[0]["user_daily_limit_chips"].AsDouble;
            long lPublicDayLimitChips = (long)jsonLimitData[0]["public_daily_limit_chips"].AsDouble;
            string szProcMsg = jsonLimitData[0]["proc_msg"];

            // max
            _lblMaxLimit.text = GameManager.Instance.ToStringMoney(lPublicDayLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true) + StringPack.GetString("CHIPS");

            // remain
            _lblRemain.text = GameManager.Instance.ToStringMoney(lUserDayLimitChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true) + StringPack.GetString("CHIPS");

            // change
            long lChangeChips = (lPublicDayLimitChips - lUserDayLimitChips);
            string CHANGE_CHIP = string.Empty;

            // Example: public 1000 and user 300 give 700, shown as "-700" in red. User 1200 gives
            // -200, which is negated and shown as "200" in the other colour. Equal values take the
            // else branch and show 0.
            if (lChangeChips > 0)
            {
                _lblChangeChip.text = "-" + GameManager.Instance.ToStringMoney(lChangeChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true) + StringPack.GetString("CHIPS");
                _lblChangeChip.color = new Color32(255, 0, 0, 255);
            }
            else
            {
                lChangeChips = -lChangeChips;
                _lblChangeChip.text = GameManager.Instance.ToStringMoney(lChangeChips, Define.eMoneyType.MONEY_DEFAULT, true, false, true) + StringPack.GetString("CHIPS");
                _lblChangeChip.color = new Color32(16, 57, 96, 255);
            }

            GlobalData.lLimitChips = lUserDayLimitChips;
            GlobalData.lFixLimitChips = lPublicDayLimitChips;
        }
    }
}
