/*
 * Tints the lobby background per tab by tweening the texture's color over 0.3 seconds.
 */
using System;
using UnityEngine;

public class View_Background : ViewBase
{
	[SerializeField]
	private UITexture _Lobby_BG;

	[Header("Color")]
	public CColor[] COLOR_BG;

	public void SetBackground(LobbyManager.eLobby_Tab_Type type)
	{
		Color32 toColor;
		switch (type)
		{
		// The event tab and any unlisted tab use plain white; the other tabs look up their color
		// by name.
		case LobbyManager.eLobby_Tab_Type.Tab_Event:
			toColor = Color.white;
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Holdem:
			toColor = GetColorBG("86A7CAFF");
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Omaha:
			toColor = GetColorBG("8C7FA3FF");
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Tourna:
			toColor = GetColorBG("BAB275FF");
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_SitAndGo:
			toColor = GetColorBG("95BF97FF");
			break;
		case LobbyManager.eLobby_Tab_Type.Tab_Special:
			toColor = GetColorBG("70939FFF");
			break;
		default:
			toColor = Color.white;
			break;
		}
		TweenColor.Begin(_Lobby_BG.gameObject, 0.3f, toColor);
	}

	/// <summary>
	/// Returns the first COLOR_BG entry whose name matches exactly, or white when none does.
	/// </summary>
	public Color GetColorBG(string colorName)
	{
		Color result = Color.white;
		for (int i = 0; i < COLOR_BG.Length; i++)
		{
			if (COLOR_BG[i].name.Equals(colorName))
			{
				result = COLOR_BG[i].color;
				break;
			}
		}
		return result;
	}
}
