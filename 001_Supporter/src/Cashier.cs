/*
 * Cashier popup that reloads the total and rakeback chip labels from the login info each time it
 * is enabled. Every button hides it after acting: buy opens a payment web page, and send shows the
 * send-chip panel.
 */
using UnityEngine;

public class Cashier : MonoBehaviour {
    public UILabel lblTotalChips;
    public UILabel lblBonusChips;
    public GameObject goBtnBuyChips;
    public GameObject goBtnSendChips;

    public UISprite sprTitle;
    public GameObject goSendChip;

    void Start() {
    }

    void OnEnable() {
        lblTotalChips.text = GameManager.Instance.ToStringMoney(GlobalData.GetDBLoginInfo().n64TotalAccount, Define.eMoneyType.MONEY_DEFAULT);
        lblBonusChips.text = GameManager.Instance.ToStringMoney(GlobalData.GetDBLoginInfo().n64RakeBack, Define.eMoneyType.MONEY_DEFAULT);
    }

    public void OnClickClose() {
        gameObject.SetActive(false);
    }

    public void OnClickBuyChips() {
        // The user id found through DataHelper becomes the snid query value of the payment
        // address.
        string url = string.Format(@"http://payment.example/?cid=CLIENT_ID&snid={0}&src=fulpot&region=ENG", DataHelper.Instance().Find<UserID>().id);
        PopupManager.Instance.OpenWebView(url);
        gameObject.SetActive(false);
    }

    public void OnClickSendChips() {
        goSendChip.SetActive(true);
        gameObject.SetActive(false);
    }
}
