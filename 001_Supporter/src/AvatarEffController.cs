/*
 * Shows an avatar effect only when the avatar URL contains one of three file names. init must run
 * first to build that name list. setActiveCheckAvataURL then picks EffIndex and sets _isActivate,
 * and every other public method returns at once while _isActivate is false. ActiveChild switches
 * on the children of the chosen effect, one every 0.1 seconds for "T_24.png" and all at once for
 * the others.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvatarEffController : MonoBehaviour 
{
	public GameObject[] EffList;
	private int EffIndex;
	private string curAvataUrl = "";
	private bool _isActivate;
	private bool _isChildActive;
	private string[] EventURLList;

	public void init()
	{
		setEventURLList();
		_isActivate = false;
	}

	private void setEventURLList()
	{
		EventURLList = new string[]{"T_23.png", "T_24.png", "T_25.png"};
	}

	public void ActiveEff()
	{
		if(!_isActivate)
			return;

		this.gameObject.SetActive(true);
	}

	public void DeactiveEff()
	{
		if(!_isActivate)
			return;

		this.gameObject.SetActive(false);
	}

	public void ActiveChild()
	{
		if(!_isActivate)
			return;

		// Stops any running reveal before restarting it, so two reveals never interleave.
		StopCoroutine ("Scheduler_ActiveChild");
		StartCoroutine ("Scheduler_ActiveChild");
	}

	private IEnumerator Scheduler_ActiveChild() 
	{
		WaitForSeconds twfs = YieldCache.WaitForSeconds(0.1f);

		_isChildActive = true;

		for(int i=0;i<EffList[EffIndex].transform.childCount;i++)
		{
			EffList[EffIndex].transform.GetChild(i).gameObject.SetActive(true);
			if(EventURLList[EffIndex].Equals("T_24.png"))
				yield return twfs;
			
		}
	}

	public void DeactiveChild()
	{
		if(!_isActivate)
			return;

		// Only the staggered effect can still have a running coroutine to stop.
		if(EventURLList[EffIndex].Equals("T_24.png"))
			StopCoroutine ("Scheduler_ActiveChild");

		for(int i=0;i<EffList[EffIndex].transform.childCount;i++)
		{
			EffList[EffIndex].transform.GetChild(i).gameObject.SetActive(false);
		}

		_isChildActive = false;
	}

	public void setActiveCheckAvataURL(string url)
	{
		Debug.Log("[neo:g] url:" + url + " EventURLList(0):" + EventURLList[0] + " contains:" +  EventURLList[0].Contains(url));

		// A name that doesn't match sets the flag false and hides the object. A later match
		// overrides that, and the loop stops at the first match.
		for(int i=0;i<EventURLList.Length;i++)
		{
			if(url.Contains(EventURLList[i]))
			{
				_isActivate = true;
				EffIndex = i;
				this.gameObject.SetActive(true);
				break;
			}
			else
			{
				_isActivate = false;
				this.gameObject.SetActive(false);
			}

		}
	}
}
