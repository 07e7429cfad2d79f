/*
 * Runs one seat's sit-down button. A click shows the loading indicator and asks the web API for
 * the user's remaining daily loss limit. From that reply, the button either sends a sit-down
 * request for the stored seat or shows a daily-loss notice. Callers set the seat and the
 * auto-sitdown type beforehand, and both go into that request.
 */
using UnityEngine;
using System;

public class SitButton : MonoBehaviour {
	
	public GameObject _objButton;
	public GameObject _objReservation;
	TweenPosition _tpPos;

	byte _cSeat;

	
	/// <summary>
	/// Write-only. The stored value is passed unchanged to Send_MPCS_SitDownReq as the auto-sitdown
	/// type, and it stays 3 if never set.
	/// </summary>
	public byte bAutoSitdownType
	{
		set {
			_bAutoSitdownType = value;
		}
	}

	byte _bAutoSitdownType = 3;

	Transform myTrans;
	/// <summary>
	/// Write-only seat index, cast to sbyte when the sit-down request is sent.
	/// </summary>
	public byte cSeat { set { _cSeat = value; } }

	private void Awake()
	{
		myTrans = transform;
		_tpPos = GetComponent<TweenPosition>();
	}

	void Start () {
	
	}


	public void SetServerSeat(Vector3 pos)
	{		
		// Setting the start to the current local position and then calling ResetToBeginning makes
		// the button glide from where it is now to pos over one second, even if an earlier tween
		// was still running.
		_tpPos.from = myTrans.localPosition;
		_tpPos.duration = 1.0f;
		_tpPos.to = pos;

		_tpPos.enabled = true;
		_tpPos.ResetToBeginning();
		
		
	}

	public void Show()
	{
		_objButton.SetActive(true);
		_objReservation.SetActive(false);
	}

	public void Hide()
	{
		_objButton.SetActive(false);
		_objReservation.SetActive(false);
	}



	public void ShowReservation()
	{
		_objButton.SetActive(false);
	}

	public void OnSitButtonClick()
	{
		// The loading indicator goes up here, before the web request; the callback below removes it
		// when the reply can't be read or fails, and before the daily-loss notice.
		PopupManager.Instance.AddLoading();
		UserDailyLossLimit();
	}

	public void UserDailyLossLimit()
    {
        string _parameter = string.Format("usn={0}&loginToken={1}", GlobalData.g_iMyUserNo, GlobalData.GetDBLoginInfo().szLoginToken);
        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_DailyLossLimit, _parameter);

        // Both callbacks are passed by name on this gameObject, so renaming either method means
        // changing these strings too.
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiDailyLossLimit", "CBApiFailDailyLossLimit");
    }

    private void CBApiDailyLossLimit(CDownManagerItem item)
    {
        string _response = item.objDownloaded as string;
        Debug.Log(string.Format("CBApiDailyLossLimit => {0}", _response));

        // JSN 파싱
        SimpleJSON.JSONNode jsonNodeRoot = SimpleJSON.JSONNode.Parse(_response);
        // On unreadable JSON only the loading indicator is removed, and no seat is requested.
        if (jsonNodeRoot == null)
        {
            PopupManager.Instance.DeleteLoading();
            return;   // 파싱 에러
        }

        SimpleJSON.JSONNode node_limit_remain = jsonNodeRoot["LOSS_LIMIT_REMAIN"];
        {
            if (node_limit_remain != null)
            {
                // Only the first entry of LOSS_LIMIT_REMAIN is read. Its numbers arrive as doubles
                // and are truncated to long.
                long _userDailyLimitChips = (long)node_limit_remain[0]["user_daily_limit_chips"].AsDouble;
                long _publicDailyLimitChips = (long)node_limit_remain[0]["public_daily_limit_chips"].AsDouble;
                long _leftSecondTime = (long)node_limit_remain[0]["leftsecondtime"].AsDouble;
                // One tick is 100 ns, so seconds times 10,000,000 gives ticks. For example, 90 s
                // becomes 900,000,000 ticks, which is 1 min 30 s.
                TimeSpan _leftTimeSpan = new TimeSpan(_leftSecondTime * 10000000L);
                string _procmsg = (string)node_limit_remain[0]["proc_msg"];

                // Both limits are stored globally before the branch, whichever way it goes.
                GlobalData.lLimitChips = _userDailyLimitChips;
				GlobalData.lFixLimitChips = _publicDailyLimitChips;

				// A positive remaining user limit sends the sit-down request. This branch does not
				// remove the loading indicator.
				if (_userDailyLimitChips > 0)
				{
					SendPacketManager.Send_MPCS_SitDownReq(GameManager.Instance.ActiveServerID, (sbyte)(_cSeat), _bAutoSitdownType, 1);
				} 
				else
				{				
					// With zero or a negative remaining limit, the indicator is removed and the
					// notice gets the public limit, the user limit and a text key.
					PopupManager.Instance.DeleteLoading();
					DailyLoss_Notice_Popup DailyLossNotice = PopupManager.Instance.CreatePopup(PopupManager.Popup_Type.DAILYLOSS_NOTICE_POPUP, PopupManager.Popup_ActionType.ScaleAction) as DailyLoss_Notice_Popup;
					if (DailyLossNotice != null)
					{
						DailyLossNotice.Set_Data(_publicDailyLimitChips, _userDailyLimitChips, "STRING_DAILY_LOSSMONEY_INGAMEPOPUP1", null);
					}
				}

            }
            else
                PopupManager.Instance.DeleteLoading();

        }

    }

    /// <summary>
    /// The request-failure path only removes the loading indicator.
    /// </summary>
    private void CBApiFailDailyLossLimit()
    {
        PopupManager.Instance.DeleteLoading();
    }

}
