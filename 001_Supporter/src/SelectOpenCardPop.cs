/*
 * Runs a timed choice among three cards; SetCard initializes each card and clears the selection.
 * SetTime starts a countdown that shrinks the gauge every frame and clicks the third card
 * automatically if none was picked when time expires. A selection sends the choice with the stored
 * action id, and the popup hides when the card animation completes.
 */
using System.Collections;
using UnityEngine;

public class SelectOpenCardPop : MonoBehaviour 
{
	#region Inspector
	public ChooseCard[] _arrCard = new ChooseCard[3];
	public UISprite _sprGage;
	#endregion

	uint _dwActionID;
	float _fTime;
	float _fCurrentTime;
	int iSelectCardIdx = -1;

	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once time runs out, non-positive ratios are skipped, so the gauge keeps its last
		// positive fill.
		_fCurrentTime -= Time.deltaTime;
		float fPercent = _fCurrentTime/_fTime;
		if(fPercent > 0)
			_sprGage.fillAmount = fPercent;
	}
	public void SetActionID(uint ActionID)
	{
		_dwActionID = ActionID;
	}
	public void SetTime(ushort wTime)
	{
		_fTime = wTime;
		_fCurrentTime = _fTime;
		StartCoroutine("IETimer", _fTime);
	}

	IEnumerator IETimer(float time)
	{
		yield return new WaitForSeconds(time);
		if(iSelectCardIdx == -1)
		{
			_arrCard[2].OnEventClick();
		}
	}

	public void SetCard(byte[] bCard)
	{
		//일단 선택을 안했으면 -1로 하자.
		iSelectCardIdx = -1;
		Debug.Log("SetCard bCard0:" + bCard[0] + " bCard1:" + bCard[1] + " bCard2:" + bCard[2]);
		for(int i = 0 ; i < 3 ;i ++)
		{
			Debug.Log("SetCard idx" + i + "bCard:" + bCard[i]);
			_arrCard[i].Init((byte)i,bCard[i]);
		}
		Debug.Log("SetCard End:");
	}
	public void OnEventCardSelect(int iCardIdx)
	{
		iSelectCardIdx = iCardIdx;		

		SendPacketManager.Send_MPCS_SC_Choice3GuReq(GameManager.Instance.ActiveServerID,_dwActionID,(byte)iCardIdx);
	}	
	public void OnCompleteCardAnimation()
	{
		Debug.Log("OnCompleteCardAnimation");
		gameObject.SetActive(false);
	}
}
