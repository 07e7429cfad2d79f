/*
 * Creates background effects from the refEffectBG prefabs on first use, one slot per prefab index,
 * and after that only toggles them on or off.
 */
using UnityEngine;

public class GoldView_BG : ViewBase
{
	[SerializeField]
	private GameObject[] arrEffectBG;

	[SerializeField]
	private GameObject[] refEffectBG;

	public void InitEffectBG()
	{
		if (refEffectBG.Length != 0)
		{
			Debug.Log("refEffectBG.Length:  " + refEffectBG.Length);
			// Slots start null, so OnOffEffectBG instantiates each one the first time it is
			// switched on.
			arrEffectBG = new GameObject[refEffectBG.Length];
			for (int i = 0; i < refEffectBG.Length; i++)
			{
				arrEffectBG[i] = null;
			}
		}
	}

	public void OnOffEffectBG(bool b, int index)
	{
		if (index >= refEffectBG.Length)
		{
			return;
		}
		// Turning off a slot that was never created does nothing, and indexes past the prefab
		// count are ignored above.
		if (b && null == arrEffectBG[index])
		{
			arrEffectBG[index] = Object.Instantiate(refEffectBG[index]);
			arrEffectBG[index].transform.parent = base.transform;
			arrEffectBG[index].transform.localPosition = Vector3.zero;
			arrEffectBG[index].transform.localScale = Vector3.one;
		}
		if (null != arrEffectBG[index])
		{
			arrEffectBG[index].SetActive(b);
		}
	}

	public void AllOfffEffectBG()
	{
		for (int i = 0; i < refEffectBG.Length; i++)
		{
			if (null != arrEffectBG[i])
			{
				OnOffEffectBG(false, i);
			}
		}
	}
}
