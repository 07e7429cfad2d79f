/*
 * Steps through three rule pages, each shown by activating one animation object. StartRule resets
 * curIndex to 0 and advances to page 1; the Next and Previous buttons then move it, and
 * GetAnimatorByPage hides all three objects before returning the one to show. After each move
 * Check_ButtonState fills page 1 (the player's grade and avatar) or page 3 (sample ranker rows
 * from the player's league data). IEDelayButton then hides both buttons for 1.5 seconds before
 * showing only those that make sense for the current page.
 */
using System.Collections;
using UnityEngine;

public class SubView_LeagueRules : MonoBehaviour
{
	public UIButton btn_Preview;

	public UIButton btn_Next;

	public GameObject objAnim_Rule_01;

	public GameObject objAnim_Rule_02;

	public GameObject objAnim_Rule_03;

	[Header("Page 1 - ActionTarget")]
	public GameObject[] obj_Active;

	public GameObject[] obj_Deactive;

	public UITexture[] tex_Profile;

	[Header("Page 3 - ActionTarget")]
	public Item_LeagueRanker[] item_Rule;

	private LMSC_LeagueRankingInfoRes curInfo;

	private int curIndex;

	private void Start()
	{
		EventDelegate.Add(btn_Next.onClick, goNextPage);
		EventDelegate.Add(btn_Preview.onClick, goPreviewPage);
	}

	private void init()
	{
		curIndex = 0;
	}

	public void StartRule(LMSC_LeagueRankingInfoRes __res)
	{
		curInfo = __res;
		init();
		goNextPage();
	}

	private void goNextPage()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		// IEDelayButton hides Next on page 3, so normal use keeps curIndex between 1 and 3.
		if (curIndex <= 3)
		{
			curIndex++;
			GameObject animatorByPage = GetAnimatorByPage(curIndex);
			animatorByPage.SetActive(value: true);
		}
		Check_ButtonState();
	}

	private void goPreviewPage()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
		// Previous is hidden on page 1, so normal use never steps back to index 0.
		if (curIndex > 0)
		{
			curIndex--;
			GameObject animatorByPage = GetAnimatorByPage(curIndex);
			animatorByPage.SetActive(value: true);
		}
		Check_ButtonState();
	}

	private void Check_ButtonState()
	{
		if (curIndex == 1)
		{
			SetInfo_Page1();
		}
		else if (curIndex == 3)
		{
			SetInfo_Page3();
		}
		// Repeated clicks start extra coroutines; each waits 1.5 seconds and then sets the buttons
		// from curIndex as it is at that moment.
		StartCoroutine("IEDelayButton");
	}

	private IEnumerator IEDelayButton()
	{
		btn_Preview.gameObject.SetActive(value: false);
		btn_Next.gameObject.SetActive(value: false);
		yield return new WaitForSeconds(1.5f);
		if (curIndex == 1)
		{
			btn_Preview.gameObject.SetActive(value: false);
			btn_Next.gameObject.SetActive(value: true);
		}
		else if (curIndex == 3)
		{
			btn_Preview.gameObject.SetActive(value: true);
			btn_Next.gameObject.SetActive(value: false);
		}
		else
		{
			btn_Preview.gameObject.SetActive(value: true);
			btn_Next.gameObject.SetActive(value: true);
		}
	}

	private GameObject GetAnimatorByPage(int page)
	{
		objAnim_Rule_01.gameObject.SetActive(value: false);
		objAnim_Rule_02.gameObject.SetActive(value: false);
		objAnim_Rule_03.gameObject.SetActive(value: false);
		return page switch
		{
			1 => objAnim_Rule_01, 
			2 => objAnim_Rule_02, 
			3 => objAnim_Rule_03, 
			_ => null, 
		};
	}

	private void SetInfo_Page1()
	{
		if (curInfo != null)
		{
			for (int i = 0; i < obj_Deactive.Length; i++)
			{
				obj_Deactive[i].gameObject.SetActive(value: true);
				obj_Active[i].gameObject.SetActive(value: false);
			}
			Debug.Log("SetInfo_Page1 : " + curInfo.bRankGrade);
			// bRankGrade is 1-based, so grade 1 maps to index 0; obj_Active and tex_Profile must
			// be at least as long as obj_Deactive, and the grade must fall within that length.
			obj_Deactive[curInfo.bRankGrade - 1].gameObject.SetActive(value: false);
			obj_Active[curInfo.bRankGrade - 1].gameObject.SetActive(value: true);
			Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.g_iMyUserNo, tex_Profile[curInfo.bRankGrade - 1]);
		}
	}

	private void SetInfo_Page3()
	{
		// Builds a ranking record from the player's own league data and screen name, so the sample
		// rows show the player's points, prize and rank.
		API_RankingList_Res.RankingInfo rankingInfo = new API_RankingList_Res.RankingInfo();
		rankingInfo.ListWinPoint = curInfo.n64WinPoint;
		rankingInfo.ListPrize = curInfo.n64PrizeChips;
		rankingInfo.ListScreenName = GlobalData.g_strNickName;
		rankingInfo.ListRanking = curInfo.nRankingNo;
		for (int i = 0; i < item_Rule.Length; i++)
		{
			// Every rule item gets the same record, and SetInfo_Rule loads the local user's avatar
			// for each.
			item_Rule[i].SetInfo_Rule(rankingInfo);
		}
	}
}
