/*
 * A slide-in community panel with a radio-tab view, preset message bubbles and a chat input.
 * ActivePopup stores the player's seat and shows the panel, and Start fills the bubble grid once
 * from PopupManager's dictionary. Tab 1 holds action emoticons, whose list may first be fetched
 * through AssignManager. Tab switches end in IESetScrollCenter, which centers short lists and
 * locks their scrolling. Emoticon, bubble and chat messages go out as system messages for the
 * stored seat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CommunityPopup : MonoBehaviour 
{
	/// <summary>
	/// Set by ActivePopup; bubbles copy it when Start creates them, and sends are skipped while it
	/// is negative.
	/// </summary>
	private sbyte _bMySeat;

	[SerializeField]
	private UIRadioObject _ro;

	[SerializeField]
	private UIInput _input;

	[SerializeField]
	private UIWidget _popup_Container;

    public UIGrid grid_CommunityBubble;
    public CommunityBubble ref_BtnBubble;
    /// <summary>
    /// Stays false until the action tab has been laid out once; it gates the one-time text and sort
    /// steps in IESetScrollCenter.
    /// </summary>
    public bool _IsActionFirstInit;

	void OnDestroy()
	{
		EventDelegate.Remove(_input.onSubmit, OnChatSubmit);

		_ro = null;
		_input = null;
		_popup_Container = null;
        grid_CommunityBubble = null;
        ref_BtnBubble = null;
		_IsActionFirstInit = false;
	}

	void Awake()
	{
		_ro.SetWithDummyUserInfo(1, false);
	}

	void Start() 
	{
        Set_CommunityBubble();

		if (_input != null)
		{
			EventDelegate.Add(_input.onSubmit, OnChatSubmit);
		}
	}

	private void Set_CommunityBubble()
	{
        // Each outer key is passed as the action type and each inner entry as a sequence number
        // and text, giving one bubble per inner entry.
        Dictionary<string, Dictionary<int, string>> dic_communityBubble = PopupManager.Instance.getDic_BasicItem();

        if (dic_communityBubble != null && dic_communityBubble.Count > 0)
        {
            foreach (var k in dic_communityBubble)
            {
                foreach (var v in k.Value)
                {
                    CreateBubble(v.Key, v.Value, k.Key);
                }
            }
        }
	}

	private void CreateBubble(int contentSeq, string text, string actionType = "1")
	{
        CommunityBubble obj = (CommunityBubble)Instantiate(ref_BtnBubble);
		Transform _trans = obj.transform;
		_trans.SetParent(grid_CommunityBubble.transform);
		_trans.localPosition = Vector3.zero;
		_trans.localScale = Vector3.one;
		// Sequence 12 with action type 1 gives a name of the form 12_<prefab name>_1.
		obj.name = string.Format("{0}_{1}_{2}", contentSeq, ref_BtnBubble.name, actionType);

        // Every bubble uses Left_ButtonType and the seat held at creation time.
        obj.Set_Bubble(contentSeq, _bMySeat, text, actionType, CommunityBubble.E_Type.Left_ButtonType);
        obj.gameObject.SetActive(true);
	}

	public void ActivePopup(sbyte bMySeat)
	{
		_bMySeat = bMySeat;
		gameObject.SetActive(true);

		// If this is the first activation, Start runs after it, so _bMySeat is already set when
		// the bubbles are built.
		SetActive(true);
	}

	public void SetActive(bool bActive)
	{
		if(bActive == true)
		{
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK); //Sound
            gameObject.SetActive(true);
		    // Slides the container to local y 0 over 0.3 seconds; closing slides it back to -600
		    // over 0.2 seconds.
		    iTween.MoveTo(_popup_Container.gameObject, iTween.Hash("y", 0, "time", 0.3f, "isLocal", true , "easeType", iTween.EaseType.easeOutExpo));

			int currentIndex = _ro.GetCurrentRadioIndex();
			if(currentIndex == 1)
			{
				InitActionEmoticon();
			}
			else
			{
				_ro.SetWithDummyUserInfo(currentIndex, true);
				StartCoroutine("IESetScrollCenter");
			}
		}
		else
		{
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.POPUP_SLIDE); //Sound
            // When the slide ends, iTween calls ActionComplete_SendPopUp by name on this object
            // and passes this object, which is then deactivated; renaming that method breaks the
            // hide.
            iTween.MoveTo(_popup_Container.gameObject, iTween.Hash("y", -600, "time", 0.2f, "isLocal", true, "oncompletetarget", this.gameObject, "oncompleteparams", this.gameObject, "oncomplete", "ActionComplete_SendPopUp", "easeType", iTween.EaseType.easeOutExpo));
		}
	}

    private void ActionComplete_SendPopUp(GameObject obj)
    {
        obj.SetActive(false);
    }

	public void OnClickClose()
    {
		SetActive(false);
		AssignManager.Instance.HideDummyUserInfo(false);
    }

    public void OnEmoticonIconClick()
    {
        GameObject clickBtn = UIEventTrigger.current.gameObject;
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK); //Sound

        // Emoticon buttons must be named with their integer number, because int.Parse throws on
        // any other name.
        int iNum = int.Parse(clickBtn.name);

        string mySendText = GameManager.Instance.GetEmoticonMsg(iNum);
        // If there is no seat or no message for the number, nothing is sent and the panel stays
        // open.
        if (_bMySeat < 0 || mySendText == null)
            return;

        SendPacketManager.Send_MPBT_SysMsg(GameManager.Instance.ActiveServerID, 1, _bMySeat, mySendText);
		PopupManager.Instance.CloseCommunityPopup();
	}

    public void OnClikActionEmoticonIcon()
    {
        GameObject clickBtn = UIEventTrigger.current.gameObject;
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK); //Sound

        int iNum = int.Parse(clickBtn.name);
        // The action emoticon is created through the open scene's GameSceneManager rather than
        // sent from here, and the panel closes even when no such manager is found.
        GameSceneManager _gameScene = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();
        if (_gameScene != null)
        {
            _gameScene.CreateActionEmoticon(iNum);
        }
        PopupManager.Instance.CloseCommunityPopup();
    }

    public void OnChatSubmit()
    {
        string mySendText = _input.value;
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK); //Sound

        
        // With a negative seat the submit does nothing and the text stays in the input.
        if (_bMySeat >= 0)
        {
            // NGUIText.StripSymbols removes NGUI markup symbols; an empty result is not sent, but
            // the input is still cleared and the panel hidden.
            var chatMessage = NGUIText.StripSymbols(mySendText);
            if (!string.IsNullOrEmpty(chatMessage))
            {
                SendPacketManager.Send_MPBT_SysMsg(GameManager.Instance.ActiveServerID, 1, _bMySeat, chatMessage);
            }
            _input.value = string.Empty;
            _input.isSelected = false;
            this.SetActive(false);
        }
    }

	public void OnClick_BottomButton()
	{
        GameObject currentButton = UIButton.current.gameObject;
		// Bottom button names are tab indexes, and pressing the current tab returns before the
		// click sound.
		int iNum = int.Parse(currentButton.name);

		if (_ro.GetCurrentRadioIndex() == iNum)
		{
			return;
		}

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK); //Sound

		//Action_Emoticon
		if(currentButton.name.Equals("1"))
		{
			InitActionEmoticon();
		}
		else
		{
			_ro.SetWithDummyUserInfo(iNum, true);

			StartCoroutine("IESetScrollCenter");
		}
	}

	public void InitActionEmoticon()
	{
		// Uses the cached list when AssignManager reports it loaded; otherwise it requests the
		// list and continues in CBApiActionEmoticonList.
		if(AssignManager.Instance.GetIsActionEmoticonInit())
		{
            CBApiActionEmoticonList();
		}
		else
		{
			AssignManager.Instance.OnApiActionEmoticonListReq(CBApiActionEmoticonList);
		}
	}

	public void CBApiActionEmoticonList()
	{
        _ro.SetWithDummyUserInfo(1, true);
        StartCoroutine("IESetScrollCenter");
	}

	public IEnumerator IESetScrollCenter()
	{
        // Waits 0.01 seconds before reading the selected tab's object and scroll view.
        yield return YieldCache.WaitForSeconds(0.01f);
 
		GameObject currentObject = _ro.GetCurrentRadioObject();

		if(null != currentObject)
		{
            Vector3 vecTarget = Vector3.zero;
            int currentIndex = _ro.GetCurrentRadioIndex();
			UIScrollView currentScrollView = _ro.GetCurrentScrollView();

			if(currentIndex == 0)
			{
                int _itemCount = _ro.GetCurrentItemCount();
                if (_itemCount <= 18)
                {
                    float posX = _ro.GetCurrentGridPositionX();
                    // Because count / 2 is integer division before the cast, Mathf.Round changes
                    // nothing: 10 items give 5 and 9 give 4. With posX 0, 10 items target x =
                    // -65.5 * 4 = -262. Lists of 18 items or fewer spring to that target and lose
                    // dragging, while longer lists scroll freely.
                    vecTarget = Vector3.right * (-posX - 65.5f * (Mathf.Round((float)(_itemCount / 2)) - 1f));
                    SpringPanel.Begin(currentScrollView.gameObject, vecTarget, 1000f);
                    currentScrollView.enabled = false;
                }
                else
                {
                    currentScrollView.enabled = true;
                }
			}
			else if(currentIndex == 1)
			{
				// On the first layout only, the text is set now and sorting waits for the second
				// delay; enabling runs on every visit.
				if(!_IsActionFirstInit)
				{
					_ro.SetTextActionEmoticon();
				}

                int _itemCount = _ro.GetCurrentItemCount();
                if (_itemCount <= 18)
                {
                    float posX = _ro.GetCurrentGridPositionX();
                    vecTarget = Vector3.right * (-posX - 65.5f * (Mathf.Round((float)(_itemCount / 2)) - 1f));
                    SpringPanel.Begin(currentScrollView.gameObject, vecTarget, 1000f);
                    currentScrollView.enabled = false;
                }
                else
                {
                    currentScrollView.enabled = true;
                }

                yield return YieldCache.WaitForSeconds(0.01f);

				if(!_IsActionFirstInit)
				{
					_ro.SetSortActionEmoticon();
				}
                _ro.SetEnableActionEmoticon();
                _IsActionFirstInit = true;
			}
			else if(currentIndex == 2)
			{
                int _itemCount = _ro.GetCurrentItemCount();
                if (_itemCount <= 10)
                {
                    float posX = _ro.GetCurrentGridPositionX();
                    // Tab 2 uses a limit of 10 items and a spacing of 120, so 6 items with posX 0
                    // give -120 * 2 = -240.
                    vecTarget = Vector3.right * (-posX - 120f * (Mathf.Round((float)(_itemCount / 2)) - 1f));
                    SpringPanel.Begin(currentScrollView.gameObject, vecTarget, 1000f);
                    currentScrollView.enabled = false;
                }
                else
                {
                    currentScrollView.enabled = true;
                }
			}
        }
	}
}
