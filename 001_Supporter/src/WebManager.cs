/*
 * Connects the game to the hosting web page. Methods prefixed UTW_ call a page function of the
 * same name through Application.ExternalCall and, where a reply is expected, remember the
 * GameObject to answer. Methods prefixed WTU_ take a string result and pass it on with
 * SendMessage, or act on payment and store outcomes. The instance is found or created on first
 * access and kept across scene loads.
 */
using UnityEngine;

public class WebManager : MonoBehaviour
{
    private static WebManager _instance;

    public GameObject buddyListCBObj;
    public GameObject inviteListCBObj;

    public GameObject requestCallBackObj;
    /// <summary>
    /// Set by UTW_BuyItem and reset to -1 when a payment fails.
    /// </summary>
    private int productId;

    public static WebManager Instance
    {
        get
        {
            //	instance가 null인 경우에 체크
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(WebManager)) as WebManager;

                //	그래도 없다면
                if (!_instance)
                {
                    var obj = new GameObject { name = "WebManager" };
                    _instance = obj.AddComponent(typeof(WebManager)) as WebManager;

                    DontDestroyOnLoad(_instance);
                }
            }
            return _instance;
        }
    }

    public void Init()
    {
    }

    public void WTU_ShowMsgBox(string p_msg)
    {
        Debug.Log("showMsgBox p_msg " + p_msg);
        PopupManager.Instance.CreatePopup_Ok(p_msg, null, 30);
    }

    public void UTW_GetBuddyList(GameObject p_obj)
    {
        this.buddyListCBObj = p_obj;
        Application.ExternalCall("UTW_GetBuddyList");
    }

    public void UTW_PageRefresh()
    {
        Application.ExternalCall("UTW_PageRefresh");
    }

    public void UTW_GetInviteList(GameObject p_obj)
    {
        this.inviteListCBObj = p_obj;
        Application.ExternalCall("UTW_GetInviteList");
    }

    /// <summary>
    /// One result is delivered to both pending targets, and then both are cleared, so a later
    /// result with no new request goes nowhere.
    /// </summary>
    public void WTU_BuddyListResult(string p_data)
    {
        if(buddyListCBObj)
            this.buddyListCBObj.SendMessage("buddyListResult", p_data, SendMessageOptions.DontRequireReceiver);

        if (inviteListCBObj)
            this.inviteListCBObj.SendMessage("buddyListResult", p_data, SendMessageOptions.DontRequireReceiver);

        buddyListCBObj = null;
        inviteListCBObj = null;
    }

    public void UTW_FacebookRequest(string p_msg, string p_userId, GameObject p_callbackObj = null)
    {
        this.requestCallBackObj = p_callbackObj;
        Application.ExternalCall("UTW_FacebookRequest", p_msg, p_userId);
    }

    /// <summary>
    /// requestCallBackObj is not cleared here, so it stays the target until the next
    /// UTW_FacebookRequest.
    /// </summary>
    public void WTU_AppRequetsResult(string p_msg)
    {
        if (requestCallBackObj)
            requestCallBackObj.SendMessage("appRequestResult", p_msg, SendMessageOptions.DontRequireReceiver);
    }

    public void UTW_BuyItem(int p_productId)
    {
        this.productId = p_productId;

        Application.ExternalCall("UTW_BuyItem", p_productId);
    }

    public void WTU_DidPaymentSuccess(string message)
    {
        Debug.Log("WTU_DidPaymentSuccess Msg:" + message);
        // Records that the player has ordered before, then removes the loading popup and asks the
        // server to recheck the account.
        PlayerPrefs.SetInt("isOrderBefore", 1);

        if(PopupManager.Instance)
        {
            PopupManager.Instance.DeleteLoading();
        }

        SendPacketManager.Send_LMCS_AccountCheckReq();
    }

    public void WTU_DidPaymentFailed(string message)
    {
        Debug.Log("WTU_DidPaymentFailed Msg:" + message);

        if (PopupManager.Instance)
        {
            PopupManager.Instance.DeleteLoading();
            PopupManager.Instance.CreatePopup_Ok(StringPack.GetString("STORE_FACEBOOK_PAYMENT_FAIL"), null, 30);
        }

        productId = -1;
    }

    public void WTU_ShowStore()
    {
        Debug.Log("WTU_ShowStore");
        // Does nothing while the user number is still 0.
        if (GlobalData.g_iMyUserNo == 0)
            return;

        PopupManager.Instance.ShowStore();
    }
}
