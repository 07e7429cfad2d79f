/*
 * Drives one bonus-spin wheel: it fills the item-count slots from the server's item list, sends
 * the spin request on release, and plays the stop, win and result sequence. SetSpin loads user
 * info and shows the default order. OnRelease locks input and calls the spin API; a successful
 * reply stores the result and starts the popup's spin animation. AnimTrigger_StopSpin then rotates
 * the item order so the won grade lands in slot 3, and a coroutine plays the win effect and hands
 * curResultInfo to the popup. SetResultSpin instead shows a finished result directly and leaves
 * input locked.
 */
using UnityEngine;
using System.Collections;

public class BonusSpin : MonoBehaviour
{
	#region Global Value
	/// <summary>
	/// Slot that shows the won item; the win effect and the result highlight both use
	/// item_Counts[3], matching this value.
	/// </summary>
	private const int FOCUCED_ITEM_TABLE_INDEX = 3;
    /// <summary>
    /// Number of item grades on the wheel, and the length of itemTableIndexPattern.
    /// </summary>
    private const int ITEM_TABLE_INDEX_MAX = 6;
	#endregion

	#region Editor	
	[Header("MainController")]
	public BonusSpinPopup bonusSpinPopup;
	[Header("Animation")]
	public Animation anim_Spin;
	public Animation anim_ArrowControll; 
	public Animation anim_Result;
	
	[Header("UI")]
	public BonusSpin_ItemCount[] item_Counts;
	public GameObject obj_normal;
	public GameObject obj_Spin;
	public TweenPosition tween_dragGuide;
	public UIEventTrigger eventTrigger_mainSpin;
	#endregion
	
	#region Private Value
	private long[] _curItemCounts;
	/// <summary>
	/// Blocks OnRelease while a spin request or result is in progress. SetSpin clears it, and so do
	/// the 11 and 99 server replies.
	/// </summary>
	private bool isLock;
	/// <summary>
	/// User info from the last SetSpin; its ItemList supplies the counts that SetWinSpinValue
	/// places after a spin.
	/// </summary>
	private APIBonusSpin_UserInfo_Res curUserInfo;
	/// <summary>
	/// Server result of the last successful spin, read by AnimTrigger_StopSpin to pick the winning
	/// grade and by SetResult for the panel.
	/// </summary>
	private BonusSpin_ResultInfo curResultInfo;

	//화살표
	public TweenRotation[] tween_Arrows;
	public ParticleSystem[] particle_ArrowEmbers;

    // 별 이펙트.
    public ParticleSystem particle;

	public bool isMega;
	public double _remainTime;
	public int curWinindex;
    #endregion

    /// <summary>
    /// Removes the same three handlers that Start adds, so a destroyed spin leaves no delegates on
    /// the trigger.
    /// </summary>
    private void OnDestroy()
    {
		if (eventTrigger_mainSpin != null)
        {
			EventDelegate.Remove(eventTrigger_mainSpin.onRelease, OnRelease);
			EventDelegate.Remove(eventTrigger_mainSpin.onHoverOver, OnHoverOver);
			EventDelegate.Remove(eventTrigger_mainSpin.onHoverOut, OnHoverOut);
		}
    }
    
	public virtual void Start() 
	{
		if (eventTrigger_mainSpin != null)
        {
			EventDelegate.Add(eventTrigger_mainSpin.onRelease, OnRelease);
			EventDelegate.Add(eventTrigger_mainSpin.onHoverOver, OnHoverOver);
			EventDelegate.Add(eventTrigger_mainSpin.onHoverOut, OnHoverOut);
		}
	}
	
	/// <summary>
	/// Fills curUserInfo and curResultInfo with fixed sample values without contacting the server.
	/// Item counts run 0, 10000 … 50000, and the result's bonus of 15000 is 3000 + 12000, with a
	/// total of 75000 = 60000 + 15000.
	/// </summary>
	public void SetDummyData()
	{
		APIBonusSpin_UserInfo_Res root = new APIBonusSpin_UserInfo_Res();
		root.ReturnCode = 0;
		root.UserGrade = 2;
		root.SpinGrade = 1;
		root.SpinCoin = 1;		
		root.MegaSpinYN = 0;
		root.SpinRemainingTime = 0;
		root.SpinCoinRemainingTime = 0;
		root.MegaSpinShopOpenYN = 0;
		
		root.ItemList = new APIBonusSpin_UserInfo_Res.ItemListInfo[6];
		root.UserGradeList = new APIBonusSpin_UserInfo_Res.UserGradeListInfo[6];		
		root.SpinGradeList = new APIBonusSpin_UserInfo_Res.SpinGradeListInfo[6];

		for(int index = 0; index < root.ItemList.Length; index++)
		{
			APIBonusSpin_UserInfo_Res.ItemListInfo itemList = new APIBonusSpin_UserInfo_Res.ItemListInfo();
			itemList.ItemGrade = index+1;
			itemList.ItemCount = 10000 * index;
			root.ItemList[index] = itemList;
		}

		for(int index = 0; index < root.SpinGradeList.Length; index++)
		{
			APIBonusSpin_UserInfo_Res.SpinGradeListInfo info = new APIBonusSpin_UserInfo_Res.SpinGradeListInfo();
			info.BonusGrade = index+1;
			info.BonusPercent = 5 * index;
			root.SpinGradeList[index] = info;
		}

		// Bounded by SpinGradeList.Length, which equals UserGradeList's six entries here.
		for(int index = 0; index < root.SpinGradeList.Length; index++)
		{
			APIBonusSpin_UserInfo_Res.UserGradeListInfo info = new APIBonusSpin_UserInfo_Res.UserGradeListInfo();
			info.UserGrade = index+1;
			info.BonusPercent = 10 * index;
			root.UserGradeList[index] = info;
		}

		curUserInfo = root;

		BonusSpin_ResultInfo res = new BonusSpin_ResultInfo();
		res.ReturnCode = 0;
		res.SpinType = 1;
		res.UserGrade = 2;
		res.SpinGrade = 1;
		res.ItemGrade = 3;		
		res.ItemCount = 60000;
		res.SpinGradeBonusPercent = 5;
		res.SpinGradeBonusItemCount = 3000;
		res.UserGradeBonusPercent = 10;
		res.UserGradeBonusItemCount = 12000;
		res.MegaSpinBonusPercent = 0;
		res.MegaSpinBonusItemCount = 0;
		res.BonusItemCount = 15000;
		res.TotalItemCount = 75000;
			
		curResultInfo = res;
	}
	
	/// <summary>
	/// Without a drag guide the method returns before any state changes, so the old user info and
	/// lock stay as they were.
	/// </summary>
	public void SetSpin(APIBonusSpin_UserInfo_Res __data)
	{
		if (tween_dragGuide == null) {
			return;
		}
		tween_dragGuide.gameObject.SetActive(true);
		tween_dragGuide.ResetToBeginning();
		tween_dragGuide.PlayForward();
		isLock = false;
		curUserInfo = null;
		curResultInfo = null;
		curUserInfo = __data;
		SetDefaultSpinValue();
	}
	
	/// <summary>
	/// Input stays locked so OnRelease does nothing, the won grade is placed in slot 3 and the
	/// wheel is enlarged to 1.5 times.
	/// </summary>
	public void SetResultSpin(BonusSpin_ResultInfo.ItemListInfo[] __data, int __winGradeIndex)
	{
		Debug.Log("ItemGrade : " + __winGradeIndex);
		isLock = true;
		curUserInfo = null;
		curResultInfo = null;
		SetResultWinSpinValue(__data, __winGradeIndex);

        transform.localScale = new Vector3(1.5f, 1.5f, 1f);

        tween_dragGuide.gameObject.SetActive(false);
	}

	/// <summary>
	/// Slot i shows ItemList[pattern[i]]; for example, slot 0 shows ItemList[4]. The loop walks the
	/// six-entry pattern and reads ItemList entries up to 5, so the list must hold exactly six
	/// items.
	/// </summary>
	public void SetDefaultSpinValue()
	{
		for(int i=0; i<curUserInfo.ItemList.Length; i++)
		{
			item_Counts[i].SetWinValue(curUserInfo.ItemList[itemTableIndexPattern[i]].ItemCount);
			if(i == curUserInfo.ItemList.Length-1)
			{
				item_Counts[i+1].SetWinValue(item_Counts[0].curItemCount);
			}
		}
	}

	/// <summary>
	/// Grades are 1-based, so grade 3 centers ItemList[2]. Grade 0, which is passed when no result
	/// exists, matches nothing in the pattern; the shift stays 3 and ItemList[4] lands in slot 3.
	/// </summary>
	private void SetWinSpinValue(int __winGradeIndex)
	{
		int[] useIndex = GetItemTableIndex(__winGradeIndex-1);

		for(int i=0; i<ITEM_TABLE_INDEX_MAX; i++)
		{
			item_Counts[i].SetWinValue(curUserInfo.ItemList[useIndex[i]].ItemCount);
			// Tests against ItemList.Length rather than the loop bound, so the seventh slot is
			// written only when the list has six items.
			if(i == curUserInfo.ItemList.Length-1)
			{
				item_Counts[i+1].SetWinValue(item_Counts[0].curItemCount);
			}
		}
	}
	
	/// <summary>
	/// Same placement as SetWinSpinValue, but the counts come from the result's own item list;
	/// afterwards slot 3 is shown in its result state.
	/// </summary>
	private void SetResultWinSpinValue(BonusSpin_ResultInfo.ItemListInfo[] itemInfoList, int __winGradeIndex)
	{
		int[] useIndex = GetItemTableIndex(__winGradeIndex-1);

		for(int i=0; i<ITEM_TABLE_INDEX_MAX; i++)
		{
			item_Counts[i].SetWinValue(itemInfoList[useIndex[i]].ItemCount);
			if(i == itemInfoList.Length-1)
			{
				item_Counts[i+1].SetWinValue(item_Counts[0].curItemCount);
			}
		}
		item_Counts[3].initUI_Result();
	}

	/// <summary>
	/// Returns a rotated copy of itemTableIndexPattern with centerIndex at slot 3. Example:
	/// centerIndex 2 sits at position 2, so the shift is 1 and {4,0,2,5,1,3} becomes {3,4,0,2,5,1}.
	/// The pattern field is not changed, because ArrayRotate builds a new array.
	/// </summary>
	private int[] GetItemTableIndex(int centerIndex)
	{
		int[] useIndex = new int[ITEM_TABLE_INDEX_MAX];	
		useIndex = itemTableIndexPattern;

		int thisIndexIndex = 0;
		for(int i=0; i<ITEM_TABLE_INDEX_MAX; i++)
		{
			if(centerIndex == itemTableIndexPattern[i])
			{
				thisIndexIndex = i;
			}
		}

		// Ranges from -2 to 3, since the found position is 0 to 5.
		int shift = FOCUCED_ITEM_TABLE_INDEX - thisIndexIndex;
		ArrayRotate(ref useIndex, shift);

		return useIndex;
    }
	#region Event
	/// <summary>
	/// Wheel order of ItemList indices from slot 0 to slot 5; each index from 0 to 5 appears once.
	/// </summary>
	private int[] itemTableIndexPattern = new int[] {4, 0, 2, 5, 1, 3};
	#endregion

	#region Click Event
	/// <summary>
	/// Hover only toggles between INIT and CLICKED; other states, such as a running spin, are left
	/// alone.
	/// </summary>
	public void OnHoverOver()
	{
		if(bonusSpinPopup.GetSpinState() == BonusSpinPopup.SpinState.INIT)
		{
			bonusSpinPopup.SetSpinState(BonusSpinPopup.SpinState.CLICKED);
		}
	}
	public void OnHoverOut()
	{
		if(bonusSpinPopup.GetSpinState() == BonusSpinPopup.SpinState.CLICKED)
		{
			bonusSpinPopup.SetSpinState(BonusSpinPopup.SpinState.INIT);			
		}
	}


	/// <summary>
	/// isLock is set before the request, so repeated releases send only one spin request.
	/// </summary>
	public void OnRelease()
	{
		if(!isLock)
		{
			bonusSpinPopup.SetSpinState(BonusSpinPopup.SpinState.CLICKED_ACTION);
			isLock = true;
			tween_dragGuide.gameObject.SetActive(true);			
			APIBonusSpin_SpinPlay();
		}
	}
	
	private void APIBonusSpin_SpinPlay()
	{
		APIBonusSpin_SpinPlaySet_Req req = new APIBonusSpin_SpinPlaySet_Req();
		req.USN = GlobalData.g_iMyUserNo;	
		req.UserGrade = curUserInfo.UserGrade;
		// 1 and 2 match the popup's NORMAL_SPIN and MEGA_SPIN values.
		req.SpinType = (curUserInfo.MegaSpinYN == 0)? 1 : 2;
		
		Singleton<APIManager>.Instance.SendAPI<BonusSpin_ResultInfo>(req, (BonusSpin_ResultInfo __res) =>
		{
			// Code 0 starts the spin animation, and 11 and 99 unlock input. Every non-zero code
			// sends the popup back to INIT.
			switch(__res.ReturnCode)
			{
				case 0:
					
						curResultInfo = __res;			
						Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_RUN);
						// The animation is chosen by the isMega field, not by
						// curUserInfo.MegaSpinYN.
						if(!isMega) {
							bonusSpinPopup.animationController.Play_MainSpin();
						} else {
							bonusSpinPopup.animationController.Play_MegaSpin();
						}
					break;
				case 11:
					isLock = false;
					break;
				case 99:
					PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), __res.ReturnCode));
					isLock = false;
					break;
			}

			if(__res.ReturnCode != 0) {
				bonusSpinPopup.SetSpinState(BonusSpinPopup.SpinState.INIT);
			}

		}, APIManager.eParamType.QueryString );
	}

	public void SpinInit()
	{
		tween_dragGuide.gameObject.SetActive(false);
		obj_normal.SetActive(true);
		obj_Spin.SetActive(false);
		for(int i=0; i < item_Counts.Length; i++)
		{
			item_Counts[i].initUI();
		}
	}
	
	public void SpinStart()
	{
		tween_dragGuide.gameObject.SetActive(false);
		obj_normal.SetActive(false);
		obj_Spin.SetActive(true);
		//화살표 플레이
		Play_ArrowAction();
	}
	
	/// <summary>
	/// With no stored result the wheel stops on grade 0. The coroutine is stopped and restarted by
	/// name, so a repeated trigger restarts the timing instead of running it twice.
	/// </summary>
	public void AnimTrigger_StopSpin()
	{
		if(curResultInfo == null)
		{
			StopSpin(0);
		} else {
			StopSpin(curResultInfo.ItemGrade);
		}
		
		StopCoroutine("Scheduler_Spining");
		StartCoroutine("Scheduler_Spining");

        Singleton<AudioManager>.Instance.EFFECT.Stop();
	}
	
	/// <summary>
	/// The win effect plays 0.5 s after the stop and the result panel opens 1.2 s later, 1.7 s in
	/// total.
	/// </summary>
	private IEnumerator Scheduler_Spining()
	{
		yield return YieldCache.WaitForSeconds(0.5f);		
		AnimTrigger_WinEff();

		yield return YieldCache.WaitForSeconds(1.2f);
		SetResult();
	}

	/// <summary>
	/// Counts are placed before the spinning object is swapped for the still one, so the still
	/// wheel appears with its final values.
	/// </summary>
	private void StopSpin(int curWinIndex)
	{
		SetWinSpinValue(curWinIndex);
		obj_normal.GetComponent<TweenPosition>().ResetToBeginning();
		obj_normal.GetComponent<TweenPosition>().PlayForward();
		obj_normal.SetActive(true);
		obj_Spin.SetActive(false);

		Stop_ArrowAction();
	}
	
	/// <summary>
	/// Passes the stored result, null if none arrived, to the popup's result panel.
	/// </summary>
	private void SetResult()
	{
		bonusSpinPopup.SetResultPanel(curResultInfo);
	}
	
	public void AnimStart_Spinning()
	{
		anim_Spin.Play("Anim_RunSpin");
	}

	public void AnimTrigger_InfoPanelAppear()
	{
        // 메가스핀 팝업은 따로있음.
        if (!isMega)
        {
            bonusSpinPopup.bonusSpin_InfoPanel.Animation_Appear();
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_OPEN);
        }
	}


    // 별 이펙트.
    public void AnimTrigger_WinEff()
    {
        particle.Play();
        // Slot 3 holds the won grade after StopSpin.
        item_Counts[3].Anim_PlayWin();
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_WIN1);
    }

    public void Deactive()
    {
        gameObject.SetActive(false);
    }
#endregion

#region 화살표
    public void Play_ArrowAction() {		
		tween_Arrows[0].ResetToBeginning();
		tween_Arrows[1].ResetToBeginning();

		tween_Arrows[0].PlayForward();
		tween_Arrows[1].PlayForward();
		//불티
		particle_ArrowEmbers[0].Play();
		particle_ArrowEmbers[1].Play();

		//애니메이션용으로 하나 새로 생성했음!!
		anim_ArrowControll["Anim_Arrow"].speed = 1;
		anim_ArrowControll["Anim_Arrow"].time = 0;
		anim_ArrowControll.Play("Anim_Arrow");
    }

	public void Stop_ArrowAction() {		
		//아우터 멈추기
		tween_Arrows[0].enabled = false;
		tween_Arrows[1].enabled = false;
		//회전각 초기화
		tween_Arrows[0].transform.localEulerAngles = Vector3.zero;
		tween_Arrows[1].transform.localEulerAngles = Vector3.zero;

		//꺼주고
		particle_ArrowEmbers[0].Stop();
		particle_ArrowEmbers[1].Stop();
		//이 애니메이션은 꺼짐도 포함하고있다.
		anim_ArrowControll["Anim_Arrow"].speed = -1;
		anim_ArrowControll["Anim_Arrow"].time = anim_ArrowControll["Anim_Arrow"].length;
		anim_ArrowControll.Play("Anim_Arrow");
	}
#endregion

	/// <summary>
	/// Moves each element shiftCount places to the right with wrap-around; a negative count moves
	/// elements left. Adding the length keeps the index non-negative, e.g. with shift -1 element 0
	/// goes to (0 + 6 - 1) % 6 = 5. The caller's reference is replaced, and the source array is
	/// left untouched.
	/// </summary>
	private void ArrayRotate<T>(ref T[] array, int shiftCount)
	{
		T[] tempArray = new T[array.Length];

		for (int index = 0; index < array.Length; index++)
		{
			tempArray[(index + array.Length + shiftCount % array.Length) % array.Length] = array[index];
		}

		array = tempArray;
	}

}
