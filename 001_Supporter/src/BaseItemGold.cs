/*
 * Base for gold-lobby list rows. Awake resolves the shared GoldView_Center and caches the
 * transform before the subclass's InitButton runs. The ante helpers scale chip amounts and format
 * them for display.
 */
using UnityEngine;

public abstract class BaseItemGold : MonoBehaviour
{
	protected GoldView_Center _GoldView_Center;

	protected Transform myTF;

	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		// Stays null when the open scene has no LobbyScene or no GoldCenterController, and the
		// subclasses then have no center view.
		if (null == _GoldView_Center)
		{
			GameObject openScene = SceneManager.Instance.getOpenScene;
			LobbyScene component = openScene.GetComponent<LobbyScene>();
			if ((bool)component)
			{
				GoldCenterController goldController = component.GetGoldController<GoldCenterController>();
				if ((bool)goldController)
				{
					_GoldView_Center = goldController.GetGoldView_Center();
				}
			}
		}
		if (null == myTF)
		{
			myTF = base.transform;
		}
		// Runs last, so overrides can already use myTF.
		InitButton();
	}

	protected abstract void InitButton();

	public void SetUIEventTrigger(GameObject obj, EventDelegate.Callback callBack)
	{
		UIEventTrigger uIEventTrigger = obj.AddComponent<UIEventTrigger>();
		if (null != uIEventTrigger)
		{
			EventDelegate.Add(uIEventTrigger.onClick, callBack);
		}
	}

	public abstract void EnableSelect();

	public abstract void DisableSelect();

	public abstract void SetItem<T>(T data);

	protected long GetAnteByBB(long anteGold, float offSet)
	{
		long num = 0L;
		// At 1,000,000 and above, the product is cast straight to long instead of going through
		// the float Mathf.Floor. The offset step is float in both cases: for example, num 2000
		// with offSet 0.5 gives 1000.
		if (anteGold >= 1000000)
		{
			num = (long)(anteGold * FPDefine.MD_GOLD_CHIPS);
		}
		else
		{
			num = (long)Mathf.Floor(anteGold * (float)FPDefine.MD_GOLD_CHIPS);
		}
		return (long)Mathf.Floor((float)num * offSet);
	}

	protected string GetStringAnteByBB(long _bb, float offSet)
	{
		return GetAnteByBB(_bb, offSet).ToString("n0");
	}

	protected string GetStringAnte(long _bb, float offSet)
	{
		return string.Format(StringPack.GetString("STRING_GAME_ANTE"), GetStringAnteByBB(_bb, offSet));
	}

	public virtual int GetTableNumber()
	{
		return 0;
	}
}
