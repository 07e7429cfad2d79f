/*
 * Shows the pending gold rakeback in _lblGold each time the panel is enabled, and activates
 * _goOkCurtain when that amount is zero or less. OK sends the rakeback request packet, and both
 * buttons hide the panel.
 */
using UnityEngine;

public class BonusGold : MonoBehaviour {
    public UILabel _lblGold;
    public GameObject _goOkCurtain;

    void Start() {

    }

    void OnEnable() {
        _lblGold.text = GameManager.Instance.ToStringMoney_FullExp(GlobalData.g_lGoldRakeback, Define.eMoneyType.MONEY_GOLD);

        if (GlobalData.g_lGoldRakeback > 0) {
            _goOkCurtain.SetActive(false);
        }
        else {
            _goOkCurtain.SetActive(true);
        }
    }
    public void OnClickClose() {
        gameObject.SetActive(false);
    }

    public void OnClickOk() {
        // 캐쉬백금액을 보내준다.
        SendPacketManager.Send_LMCS_GoldRakeBackReq();

        gameObject.SetActive(false);
    }
}
