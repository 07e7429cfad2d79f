/*
 * Level-up notice. SetBonusMoney fills in the level from login info and the formatted bonus. Show
 * activates the object, plays the level-up voice, and adds a scale tween from 0.1 to 1 over 0.1 s.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour 
{
	public UILabel _texLevel;
	public UILabel _texMoney;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		Singleton<AudioManager>.Instance.VOICE.Play(AudioModelVoice.E_Voice.LEVELUP);

		TweenScale ts = this.gameObject.AddComponent<TweenScale>();
		ts.from = new Vector3(0.1f,0.1f,0.1f);
		ts.to = new Vector3(1.0f,1.0f,1.0f);
		ts.duration = 0.1f;
		// Removing the tween after 1 s keeps repeated Show calls from piling up TweenScale
		// components.
		Destroy(ts,1);
	}

 	public void SetBonusMoney(long lMoney)
    {	
		Debug.Log("SetBonusMoney");
		_texLevel.text = GlobalData.GetDBLoginInfo().bUserLevel.ToString(); 

		_texMoney.text = GameManager.Instance.ToStringMoney(lMoney,Define.eMoneyType.MONEY_DEFAULT,true,false,true);

	}
}
