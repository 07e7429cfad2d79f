/*
 * Popup for writing a short message to another user. SetPopup stores the target, the panel depth
 * and the login credentials. OnSend starts Transmit, which sends the text to the memo web API as a
 * GET request and removes the popup once the request completes. SetPopup must be called before
 * OnSend, because Transmit reads the fields it fills.
 */
using UnityEngine;
using System.Collections;

#region SendPopu
public class SendPopUp : MonoBehaviour
{
    protected PopupType _PopupType;

    public UILabel labelTo;
    public UIInput labelText;

    private string sLoginUserId;
    private string sLoginToken;
    
    int _iTargetUserNo = -1;


    public void SetPopup(PopupType pType)
    {
        _PopupType = pType;
        gameObject.GetComponent<UIPanel>().depth = pType.panelDepth;

        sLoginUserId = GlobalData.GetDBLoginInfo().nUserNo.ToString();
        sLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

        // Only the first 32 characters of the token are sent.
        sLoginToken = sLoginToken.Substring(0, 32);

        labelTo.text = "To. " + pType.txtMsg;
        _iTargetUserNo = pType.userNo;
    }

    public void OnSend()
    {
        Debug.Log("OnSend");

        StartCoroutine("Transmit");
    }

    public void OnClose()
    {
        PopupManager.Instance.DeletePopup(this.gameObject);
    }

    IEnumerator Transmit()
    {
        // 쪽지
        string param = string.Format("senderUsn={0}&senderLoginToken={1}", sLoginUserId, sLoginToken);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_SendMemoCall, param);

        Debug.Log(string.Format("Robin Message Test : Token Length : {0}",
                               sLoginToken.Length));

        // The text is URL-escaped so that spaces, & or = in it cannot break the query string.
        url = string.Format("{0}&receiverUsn={1}&msg={2}", url, _iTargetUserNo, WWW.EscapeURL(labelText.value));
        Debug.Log(string.Format("Robin Message Test : receiverUsn={0} ", _iTargetUserNo));

        using (WWW www = new WWW(url))
        {
            yield return www;

                       Debug.Log("Robin Test Message Test : " + www.text);
        }

        // The popup is deleted whether or not the request succeeded; the reply is only logged.
        PopupManager.Instance.DeletePopup(this.gameObject);             

        yield break;
    }
}
#endregion
