/*
 * Renders one mini table in a shortcut list: table and card-line sprites chosen from the game
 * kind, card sprites, a winner animation, a countdown badge and a waiting-queue position. InitItem
 * sets the server, table and game kind and clears the wait list. SetWaitInfo, AddWaitUser and
 * DelWaitUser maintain that list and recompute the player's place. SetTurn and SetTimeBank each
 * drive a one-second self-restarting coroutine that feeds SetCount, and setting the time bank
 * stops the turn countdown. A click forwards the server id to the open scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShortcutItem : MonoBehaviour 
{
	#region Inspector
	public UILabel 			_lblServerId; 	//임시
	public UISprite 		_sprTable; 		//테이블
	public UISprite 		_sprCardLine; 	//라인
	public UISprite 		_sprCount; 		//카운트 배경
	public UILabel 			_lblCount; 		//카운트
	public GameObject		_objWinner; //승리
	public UISprite[]		_sprCard; 		//카드
	public GameObject 		_objWaiting; 	//대기안내 
	public UILabel 			_lblPlayer; 	// 1이상이면 MyNumber/Total  \n  0이면 참여할 Game의 총 인원수

	#endregion
	
	/// <summary>
	/// Queue order is list order; the local user's position is their index plus one.
	/// </summary>
	List<MS_Wait_UserInfo> _listWaitUserInfo = new List<MS_Wait_UserInfo>();
	public ShortcutItem _prev;
	public ShortcutItem _next;
	public int _iServerID = 0;
	public ushort _wTableNo =0;
	public byte _bSINo = 0;

	public bool _isWaitRoom = false;
	public byte _bMyWaitCnt = 0;
	public byte _bTotWaitCnt = 0;

	public bool _isActive = false;

	/// <summary>
	/// Each coroutine lowers its own value once per second and stops at zero.
	/// </summary>
	protected short _sTurnTime;
	protected byte _bTimeBank_Time;


	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}



	public void InitItem(int iId, ushort wTableNo, byte bSINo)
	{
		_iServerID = iId;
		_wTableNo = wTableNo;
		_listWaitUserInfo.Clear();
		
		SetGameKind(bSINo);
		
	}
	
	/// <summary>
	/// Counts the entries and records the 1-based position of the local user, e.g. third of five
	/// shows "3 / 5". A user who is not in the list shows as 0.
	/// </summary>
	void UpdateWaitUserList()
	{
		byte bMyOrder = 0;
		byte bTotCnt = 0;

		foreach (MS_Wait_UserInfo wait in _listWaitUserInfo)
		{
			bTotCnt++;
			Debug.Log("UpdateWaitUserList Cnt:" + bTotCnt + " nUserNo:" + wait.osNickName );

			if(wait.nUserNo == GlobalData.g_iMyUserNo)
			{
				bMyOrder = bTotCnt;
			}
		}
		_bMyWaitCnt = bMyOrder;
		_bTotWaitCnt = bTotCnt;

		_lblPlayer.text = string.Format("{0} / {1}",_bMyWaitCnt,_bTotWaitCnt);
	}

	/// <summary>
	/// The list is cleared only when isWait is true, so a call with isWait false appends to the
	/// existing entries and skips the label update. waitInfo is read only when bWaitTotCnt is
	/// positive, and then all of its entries are added.
	/// </summary>
	public void SetWaitInfo(bool isWait, byte bWaitTotCnt, MS_Wait_UserInfo[] waitInfo)
	{
		_isWaitRoom = isWait;
		_objWaiting.SetActive(_isWaitRoom);

		if(isWait == true)
		{
			_listWaitUserInfo.Clear();
		}

		//유저 정보가 존재한다면
		if(bWaitTotCnt > 0 )
		{
			foreach(MS_Wait_UserInfo userInfo in waitInfo)
			{
				_listWaitUserInfo.Add(userInfo);
			}
		}

		if(isWait == true)
			UpdateWaitUserList();
	}

	public void AddWaitUser(MS_Wait_UserInfo info)
	{
		_listWaitUserInfo.Add(info);

		UpdateWaitUserList();
	}

	/// <summary>
	/// Removes the first entry with that user number; breaking right after Remove stops the foreach
	/// from continuing over the changed list. The label is recomputed even when nothing matched.
	/// </summary>
	public void DelWaitUser(int nUserNo)
	{
		foreach(MS_Wait_UserInfo user in _listWaitUserInfo)
		{
			if(user.nUserNo == nUserNo)
			{
				_listWaitUserInfo.Remove(user);
				break;
			}
		}
		
		UpdateWaitUserList();
	}

	/// <summary>
	/// Tournament kinds get a red table and others a blue one; HOLD_EM_SHOW_DOWN then switches to
	/// violet. The card-line checks run in order and the first matching FORMAT wins; an unmatched
	/// kind falls back to the seven-card line.
	/// </summary>
	public void SetGameKind(byte bSINo)
	{
		_bSINo = bSINo;

		if(Define.BITGAMETOURNA(_bSINo))
		{
			_sprTable.spriteName = "multi_redtable";
		}
		else
		{
		     _sprTable.spriteName = "multi_bluetable";
		}
	
		
		if(Define.BITGAMEKIND((uint)FORMAT.HOLD_EM, _bSINo))
		{
			_sprCardLine.spriteName = "multi_holdem_lineback";
		}
		else if(Define.BITGAMEKIND((uint)FORMAT.SHOW_DOWN, _bSINo))
		{
			_sprCardLine.spriteName = "multi_holdem_lineback";
		}
		else if(Define.BITGAMEKIND((uint)FORMAT.HOLD_EM_SHOW_DOWN, _bSINo))
		{
			_sprTable.spriteName = "multi_violettable";
			_sprCardLine.spriteName = "multi_holdem_lineback";
		}
		else if(Define.BITGAMEKIND((uint)FORMAT.ROYAL_HOLD_EM, _bSINo))
		{
			_sprCardLine.spriteName = "multi_holdem_lineback";
		}
		else if(Define.BITGAMEKIND((uint)FORMAT.OMAHA, _bSINo))
		{
			_sprCardLine.spriteName = "multi_omaha_lineback";
		}
		else if(Define.BITGAMEKIND((uint)FORMAT.OFC_POKER, _bSINo))
		{
			_sprCardLine.spriteName = "multi_pineicon00";
		}
		else
		{
			_sprCardLine.spriteName = "multi_seven_lineback";
		}
		_sprCardLine.MakePixelPerfect();
	}

	/// <summary>
	/// Inactive tables are dimmed to 0.7, and _isActive decides whether SetCount plays the tick
	/// sound.
	/// </summary>
	public void SetViewPoint(bool isViewPoint)
	{
		if(isViewPoint)
		{
			_sprTable.color = new Color(1.0f, 1.0f,1.0f,1.0f);
			_isActive = true;
		}
		else
		{
			_sprTable.color = new Color(0.7f, 0.7f,0.7f,0.7f);
			_isActive = false;
		}
	}

	public void SetOFCStage(byte bStage)
	{
		string temp = string.Format("multi_pineicon0{0}", bStage);
		_sprCardLine.spriteName = temp;
	}
	/// <summary>
	/// For Omaha, index 3 is redirected to slot 6, e.g. SetCard(3, c) fills _sprCard[6]; every
	/// other index maps to its own slot.
	/// </summary>
	public void SetCard(int index, byte bCardNum)
	{
		int i;
		i = index;
		if(Define.BITGAMEKIND((uint)FORMAT.OMAHA, _bSINo))
		{
			if(index == 3)
			{
				i = 6;
			}
		}
		_sprCard[i].gameObject.SetActive(true);
		_sprCard[i].spriteName = GameManager.Instance.GetCardFileName(bCardNum);
		
		
	}
	/// <summary>
	/// Swaps sprite names between the given slot and slot 2.
	/// </summary>
	public void SetChangeCard(int iCardIdx)
	{
		string tempName = _sprCard[iCardIdx].spriteName;
		string hiddenName = _sprCard[2].spriteName;
		_sprCard[2].spriteName = tempName;
		_sprCard[iCardIdx].spriteName = hiddenName;
	}
	public void HideCard()
	{
		foreach(UISprite card in _sprCard)
		{
			card.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 타임뱅크 시간 설정
	/// </summary>
	/// <param name="bTime">Time.</param>
	public void SetTimeBank(byte bTime)
	{
		//SetCount 만 사용하기 때문에 Coroutine 끊어야한다.
		StopCoroutine("IETurnTime");

		// Zero stops the per-second countdown and hides the badge through SetCount. A positive
		// value starts it, e.g. 5 shows 5, then 4, 3, 2, 1 a second apart, then hides.
		if(bTime == 0)	//타임 종료했으니 초시계 계산 그만하자.
		{
			_bTimeBank_Time = 0;
			StopCoroutine("IETimeBank_Sec");
		}
		else			//시작했지롱~ 초시계 돌아간다.
		{
			_bTimeBank_Time = bTime;
			StartCoroutine("IETimeBank_Sec");
		}
		SetCount(_bTimeBank_Time, true);
	}
	/// <summary>
	/// Each run waits one second, decrements and starts a fresh copy while time remains; at zero it
	/// stops restarting, and the final SetCount hides the badge.
	/// </summary>
	IEnumerator IETimeBank_Sec()
	{
		yield return YieldCache.WaitForSeconds(1f);

		if(_bTimeBank_Time > 0)
		{
			_bTimeBank_Time--;
			StartCoroutine("IETimeBank_Sec");
		}
		SetCount(_bTimeBank_Time, true);
	}



	/// <summary>
	/// Stops any running turn countdown before starting a new one, so a new turn time replaces the
	/// old count.
	/// </summary>
	public void SetTurn(ushort wTurnTime)
	{

		if(wTurnTime == 0)
		{
			_sTurnTime = 0;
			StopCoroutine("IETurnTime");
		}
		else
		{
			_sTurnTime = (short)wTurnTime;
			StopCoroutine("IETurnTime");
			StartCoroutine("IETurnTime");
		}
		
		SetCount(_sTurnTime);
	}

	IEnumerator IETurnTime()
	{
		yield return YieldCache.WaitForSeconds(1f);

		if(_sTurnTime > 0)
		{
			_sTurnTime--;
			StartCoroutine("IETurnTime");
		}
		
		SetCount(_sTurnTime);
	}

	
	/// <summary>
	/// An unmatched win type keeps the previous sprite and prefix but still shows the winner
	/// object.
	/// </summary>
	public void SetWinner(byte bWinType = 0)
	{
		Debug.Log("ShortcutItem::SetWinner bWinType:" + bWinType);
		_objWinner.SetActive(true);
		UISprite spWinner = _objWinner.GetComponent<UISprite>();
		UISpriteAnimation spAnimation = _objWinner.GetComponent<UISpriteAnimation>();
		switch((FPDefineSCButton) bWinType)
		{
			case FPDefineSCButton.SC_HLS_BTN_NONE:
				spWinner.spriteName = "ani_winner01";
				spAnimation.namePrefix = "ani_winner";
				break;
			case FPDefineSCButton.SC_HLS_BTN_HI:
				spWinner.spriteName = "ani_highwin01";
				spAnimation.namePrefix = "ani_highwin";
				break;
			
			case FPDefineSCButton.SC_HLS_BTN_LOW:
				spWinner.spriteName = "ani_lowwin01";
				spAnimation.namePrefix = "ani_lowwin";
				break;
			case FPDefineSCButton.SC_HLS_BTN_SWING:
				spWinner.spriteName = "ani_swingwin01";
				spAnimation.namePrefix = "ani_swingwin";
				break;
		}
		spWinner.MakePixelPerfect();
	}
	public void HideWinner()
	{
		_objWinner.SetActive(false);
	}

	/// <summary>
	/// Zero or negative hides the badge, and time-bank counts always show the number. Turn counts
	/// above 9 show "!", and from 9 down they show the digit, with a tick only on the active table;
	/// e.g. 12 shows "!" and 7 shows "7" with a sound.
	/// </summary>
	public void SetCount(int iTime, bool isTimeBank = false)
	{
		if(iTime > 0)
		{
			_sprCount.gameObject.SetActive(true);
			if(isTimeBank == true)
			{
				_sprCount.spriteName = "timebank_countback";
				_lblCount.text = iTime.ToString();
			}
			else
			{
				_sprCount.spriteName = "mult_countback";
				if(iTime > 9) 
					_lblCount.text = "!";
				else
				{
					_lblCount.text = iTime.ToString();

					if(_isActive == true)
						Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_TIMER_OPEN);
				}
			}
		}
		else
		{
			_sprCount.gameObject.SetActive(false);
		}
	}

	public void OnClickItem()
	{
		Debug.Log("OnClickItem ServerID:" + _iServerID);
		
		SceneManager.Instance.getOpenScene.SendMessage("OnClickShortItem", _iServerID, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Only OFC tables respond. Masked states for rounds 1 to 5 map to icons multi_pineicon01 to
	/// 05, and any other state shows icon 00.
	/// </summary>
	public void SetTableState(uint dwStateFlag)
	{
		if(Define.BITGAMEKIND((uint)FORMAT.OFC_POKER, _bSINo))
		{
			int iRound = 0;
			
			FPDefineOFCState flagtemp = (FPDefineOFCState)(int)(dwStateFlag & (uint)Define.OFC_STATE.OFC_STATE_MASK);
			
			switch(flagtemp)
			{
			case FPDefineOFCState.OFC_STATE_ROUND1:
				iRound = 1;
				break;
			case FPDefineOFCState.OFC_STATE_ROUND2:
				iRound = 2;
				break;
			case FPDefineOFCState.OFC_STATE_ROUND3:
				iRound = 3;
				break;
			case FPDefineOFCState.OFC_STATE_ROUND4:
				iRound = 4;
				break;
			case FPDefineOFCState.OFC_STATE_ROUND5:
				iRound = 5;
				break;
			default:
				iRound = 0;
				break;
			}
			string temp = string.Format("multi_pineicon0{0}", iRound);
			_sprCardLine.spriteName = temp;
		}
	}
}
