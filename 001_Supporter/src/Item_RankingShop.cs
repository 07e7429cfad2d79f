/*
 * Renders one ranking-shop product card from an Info_Product and hands purchase clicks to that
 * product's own onClick_Buy delegate. SetItem picks the background by itemIndex, then sets the
 * card state from ibuyAble: 1 is purchasable with a localized price, 2 is already bought with a
 * disabled button, and any other value hides the button behind a "cannot buy" message naming the
 * player's group. The isEnable flag set there is what OnClick_Buy checks. Update_CardPack then
 * chooses the card pack sprite, outline color and day count from substrings of the product ID.
 */
using UnityEngine;

public class Item_RankingShop : MonoBehaviour
{
	public Texture2D[] _tex2dBGs;

	public UITexture texBG;

	public Info_Product curInfo;

	public UILabel lbl_totalValue;

	public UILabel lbl_Price;

	public UIButton btn_purchase;

	public UILabel lbl_puchaseAble;

	public UISprite spr_CardPack;

	public UILabel lbl_RemainDay;

	public Color[] color_RemainDay_OutLine;

	public bool isEnable;

	private void Start()
	{
		// The click handler reads curInfo and isEnable at click time, so SetItem may run before or
		// after Start.
		EventDelegate.Add(btn_purchase.onClick, OnClick_Buy);
	}

	public void SetItem(Info_Product info, int __iMyGrade)
	{
		curInfo = info;
		// itemIndex must be a valid index into _tex2dBGs.
		texBG.mainTexture = _tex2dBGs[info.itemIndex];
		lbl_totalValue.text = GameManager.Instance.ToStringMoney_FullExp((long)curInfo.totalValue, Define.eMoneyType.MONEY_DEFAULT, true);
		if (info.ibuyAble == 1)
		{
			SetEnable(__isEnable: true, __iMyGrade);
			btn_purchase.isEnabled = true;
			btn_purchase.SetState(UIButtonColor.State.Normal, true);
			if (GlobalDefine.eLanguage == GlobalDefine.eLanguageType.KO)
			{
				// The "#,###" format groups thousands, so 33000 gives "￦ 33,000"; a price of 0
				// prints only the symbol because # digits drop zeros. Other languages use G, so
				// 0.99 gives "$ 0.99".
				lbl_Price.text = $"￦ {info.resultPrice:#,###}";
			}
			else
			{
				lbl_Price.text = $"$ {info.resultPrice:G}";
			}
			isEnable = true;
		}
		else if (info.ibuyAble == 2)
		{
			SetEnable(__isEnable: true, __iMyGrade);
			btn_purchase.isEnabled = false;
			btn_purchase.SetState(UIButtonColor.State.Disabled, true);
			lbl_Price.text = string.Format(StringPack.GetString("STRING_LOGIN_BUTTON_COMPLETE"));
			isEnable = false;
		}
		else
		{
			// Price text and button enabled state are left untouched here, since the button is
			// hidden.
			SetEnable(__isEnable: false, __iMyGrade);
			isEnable = false;
		}
		Debug.Log("RankingShopItem isEnable : " + isEnable.ToString());
		Update_CardPack(info.productID);
	}

	public void SetEnable(bool __isEnable, int __iMyGrade = 0)
	{
		if (__isEnable)
		{
			btn_purchase.gameObject.SetActive(value: true);
			lbl_puchaseAble.gameObject.SetActive(value: false);
		}
		else
		{
			btn_purchase.gameObject.SetActive(value: false);
			lbl_puchaseAble.text = string.Format(StringPack.GetString("STRING_LEAGUE_SHOP_CANNOTBUY"), GetGroupName(__iMyGrade));
			lbl_puchaseAble.gameObject.SetActive(value: true);
		}
	}

	public void OnClick_Buy()
	{
		// Only state 1 sets isEnable, so clicks on bought or unavailable cards only log.
		if (isEnable)
		{
			Debug.Log("OnClick Buy");
			Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);
			curInfo.onClick_Buy(curInfo);
		}
		else
		{
			Debug.Log("OnClick Buy :  Not Enable");
		}
	}

	private string GetGroupName(int __iMyGrade)
	{
		Debug.Log("__MyGrade : " + __iMyGrade);
		// Grades 0 to 3 map to the four group names; any other value falls back to the beginner
		// name.
		return __iMyGrade switch
		{
			0 => StringPack.GetString("STRING_LEAGUE_GROUP_BEGINNER"), 
			1 => StringPack.GetString("STRING_LEAGUE_GROUP_AMATEUR"), 
			2 => StringPack.GetString("STRING_LEAGUE_GROUP_PRO"), 
			3 => StringPack.GetString("STRING_LEAGUE_GROUP_MASTER"), 
			_ => StringPack.GetString("STRING_LEAGUE_GROUP_BEGINNER"), 
		};
	}

	public void Update_CardPack(string strID)
	{
		string text = "";
		int num = 0;
		Debug.Log("Item_Product::Update_CardPack Name : " + strID + " ProductID:" + curInfo.productID);
		// Matching uses curInfo.productID with case-sensitive Contains; strID is only logged. An
		// ID that matches none leaves an empty sprite name and a day count of 0, yet the sprite is
		// still activated. color_RemainDay_OutLine needs at least four entries.
		if (curInfo.productID.Contains("beginner"))
		{
			text = "Shop_cardpack_001";
			lbl_RemainDay.effectColor = color_RemainDay_OutLine[0];
			num = 15;
		}
		else if (curInfo.productID.Contains("amateur"))
		{
			text = "Shop_cardpack_001";
			lbl_RemainDay.effectColor = color_RemainDay_OutLine[1];
			num = 30;
		}
		else if (curInfo.productID.Contains("pro"))
		{
			text = "Shop_cardpack_002";
			lbl_RemainDay.effectColor = color_RemainDay_OutLine[2];
			num = 30;
		}
		else if (curInfo.productID.Contains("master"))
		{
			text = "Shop_cardpack_003";
			lbl_RemainDay.effectColor = color_RemainDay_OutLine[3];
			num = 30;
		}
		lbl_RemainDay.text = string.Format(StringPack.GetString("STRING_PURCHASE_CARDPACK_DAY"), num);
		spr_CardPack.spriteName = text;
		spr_CardPack.gameObject.SetActive(value: true);
	}
}
