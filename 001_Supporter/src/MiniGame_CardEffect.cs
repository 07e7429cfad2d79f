/*
 * Switches on one effect object from _arrEffect, chosen by the caller's index.
 */
using UnityEngine;

public class MiniGame_CardEffect : MonoBehaviour 
{
	public GameObject[] _arrEffect;
	// Use this for initialization
	void Start () 
	{
	
	}
	private void PlayEffect()
	{
		
	}
	
	public void OnPlayEffect(int iEffectIdx)
	{
		_arrEffect [iEffectIdx].SetActive (true);

	}
}
