/*
 * Holds the table menu labels. GameUI feeds it the room number and the table-info text, and
 * SetCurrency shows the table-info block only for gold tables. The escape-key hook does nothing.
 */
using syviTia;
using UnityEngine;


public class GameUI_Menu : MonoBehaviour, IEscapeKey
{
	public UILabel _lblRoomNo;

	public GameObject _objTableInfo;
	public UILabel _lblTableInfo;

	private string ANIMATION_KEY_NORMAL = "MenuButton";
	private string ANIMATION_KEY_GOLD = "MenuButton_Gold";

	public void SetCurrency(bool __isGold)
	{
		if (__isGold)
		{
			_objTableInfo.SetActive(true);
		}
		else
		{
			_objTableInfo.SetActive(false);
		}
	}

	public void SetRoomNo(string __strRoomNo)
	{
		_lblRoomNo.text = __strRoomNo;
	}

	public void SetupTableInfo(string __strInfo)
	{
		_lblTableInfo.text = __strInfo;
	}

	public void RunEscapeKeyEvent()
	{
	}
}
