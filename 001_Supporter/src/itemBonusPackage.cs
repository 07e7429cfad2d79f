/*
 * Shows one bonus-package shop entry and keeps its countdowns ticking. SetItem is the entry point.
 * It binds the widgets, stores the Product_Bonus, resets the shared dataItemList, and writes the
 * price and percent. It then lets ClassifyType pick the layout from iPackageType and iProductType.
 * Deadlines are kept as absolute DateTime values in _dataItemList, and one coroutine per countdown
 * re-reads them every second and rewrites its label. Every countdown that runs out raises reSet
 * and SetItem clears it, while the buy button, wired in Start, hands the stored product back to
 * its own onClick_Buy.
 */
using System;
using System.Collections;
using UnityEngine;

public class itemBonusPackage : MonoBehaviour
{
	/// <summary>
	/// Registers OnClickBuy on the NGUI button's click list once, when Unity calls Start; SetItem
	/// itself never wires the button.
	/// </summary>
	private void Start()
	{
		EventDelegate.Add(this.btn_Buy.onClick, new EventDelegate.Callback(this.OnClickBuy));
	}

	/// <summary>
	/// Fills the private widget references from fixed child paths under GrpLabel and runs again on
	/// every SetItem; the public GameObject fields toggled later are not looked up here.
	/// </summary>
	private void InitUI()
	{
		Util.SafeFindComponent<UILabel>(ref this._lblLeftPackageCount, base.transform, "GrpLabel/grp_btn/lblLeftPackageCount");
		Util.SafeFindComponent<UISprite>(ref this._sprPackagebtnAble, base.transform, "GrpLabel/grp_btn/goBuyAble/spr_Package_btnAble");
		Util.SafeFindComponent<UILabel>(ref this._lblPackagePrice, base.transform, "GrpLabel/grp_btn/goBuyAble/spr_Package_btnAble/lblPackagePrice");
		Util.SafeFindComponent<UISprite>(ref this._sprPackageEffect, base.transform, "GrpLabel/grp_btn/goBuyAble/spr_Package_btnAble/spr_Package_Effect");
		Util.SafeFindComponent<UISprite>(ref this._sprPackagebtnDisalbe, base.transform, "GrpLabel/grp_btn/goBuyDisalbe/spr_Package_btnDisable");
		Util.SafeFindComponent<UILabel>(ref this._lblNextPurchase, base.transform, "GrpLabel/grp_btn/goBuyDisalbe/spr_Package_btnDisable/lblNextPurchase");
		Util.SafeFindComponent<UISprite>(ref this._sprPackageNt, base.transform, "GrpLabel/grp_btn/goBuyDisalbe/spr_Package_btnDisable/spr_Package_Nt");
		Util.SafeFindComponent<UILabel>(ref this._lblNextTime, base.transform, "GrpLabel/grp_btn/goBuyDisalbe/spr_Package_btnDisable/spr_Package_Nt/lblNextTime");
		Util.SafeFindComponent<UITexture>(ref this._sprBackGround, base.transform, "GrpLabel/spr_Background");
		Util.SafeFindComponent<UILabel>(ref this._lblProductTitle, base.transform, "GrpLabel/spr_Background/lblProductTitle");
		Util.SafeFindComponent<UILabel>(ref this._lblBonusPercent, base.transform, "GrpLabel/spr_Background/lblBonusPercent");
		Util.SafeFindComponent<UILabel>(ref this._lblPackageEnd, base.transform, "GrpLabel/spr_Background/lblPackageEnd");
		Util.SafeFindComponent<UISprite>(ref this._sprNextPackageBg, base.transform, "GrpLabel/goNextPackage/spr_NextPackageBg");
		Util.SafeFindComponent<UILabel>(ref this._lblNextPackage, base.transform, "GrpLabel/goNextPackage/lblNextPackage");
	}

	public void SetItem(Product_Bonus item_product)
	{
		// Widgets are bound first because every later step in this method writes to them.
		this.InitUI();
		this.curInfo = item_product;
		this._dataItemList.Initialization();
		// Initialization set all three deadlines to DateTime.MinValue; they are rebased on the
		// current time because each Set...Time method adds seconds to the stored value, not to
		// DateTime.Now.
		this._dataItemList.remainNextTime = DateTime.Now;
		this._dataItemList.remainEndTime = DateTime.Now;
		this._dataItemList.remainNextPackageTime = DateTime.Now;
		// Appends a percent sign to the raw value, e.g. bonusPercent 20 gives "20%".
		this._lblBonusPercent.text = string.Format(item_product.bonusPercent + "%", Array.Empty<object>());
		// Must run before ClassifyType, because SetRemainNextPackageTime measures its deadline
		// from remainEndTime, which is only in place after this call.
		this.SetRemainEndTime(item_product.iEndTimeSecond);
		this.ClassifyType(item_product);
		if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Kor)
		{
			// Truncates to one decimal, then the custom format prints thousands separators with no
			// decimals and rounds: 33000.96 becomes 33000.9, shown as "￦ 33,001". A price of 0
			// shows only the symbol, since "#" digits print nothing for zero.
			this._lblPackagePrice.text = string.Format("￦ {0:#,###}", Math.Truncate(item_product.resultPrice * 10.0) / 10.0);
		}
		else
		{
			// General format keeps the decimals as they are, e.g. 4.99 gives "$ 4.99".
			this._lblPackagePrice.text = string.Format("$ {0:G}", item_product.resultPrice);
		}
		// Only exactly 1 counts as buyable; any other value shows the disabled group and starts
		// the wait countdown.
		if (item_product.ibuyAble == 1)
		{
			this._goBuyAble.SetActive(true);
			this._goBuyDisalbe.SetActive(false);
		}
		else
		{
			this._goBuyAble.SetActive(false);
			this._goBuyDisalbe.SetActive(true);
			this._lblNextPurchase.text = string.Format(StringPack.GetString("STRING_PACKAGE_BUTTON_NEXTBUY1"), Array.Empty<object>());
			this.SetRemainNextTime(item_product.iNextTimeSecond);
		}
		// Cleared last, after the countdowns have started, so a reSet raised by a countdown that
		// ends within its first run is overwritten here.
		this.reSet = false;
	}

	/// <summary>
	/// Codes 1 to 6 select QUICKLY, HOTTIME, UNIQUE, DAILY, WEEKLY and MONTHLY in that order, and
	/// each branch accepts its own set of iProductType codes. An unaccepted product code leaves
	/// _eProductsType at NONE from Initialization and replaces the title just written with "Error".
	/// </summary>
	private void ClassifyType(Product_Bonus item_product)
	{
		if (item_product.iPackageType == 1)
		{
			this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.QUICKLY;
			this._lblProductTitle.text = string.Format("{0}", item_product.sPackageText);
			Singleton<TextureManager>.Instance.WebDownloadCacheMemory(item_product.productImageURL, this._sprBackGround, null, true);
			this._goGrpBtn.SetActive(true);
			this._goSprBackGround.SetActive(true);
			if (item_product.iProductType == 1)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_CARDPACK;
			}
			else if (item_product.iProductType == 2)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET1;
			}
			else
			{
				this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
			}
			// QUICKLY is the only layout that shows the highlight, and it fills the count label
			// from the STRING_PACKAGE_LEFT_COUNT template.
			this._goHighLight.SetActive(true);
			this._goNextPackage.SetActive(false);
			this._lblLeftPackageCount.text = string.Format(StringPack.GetString("STRING_PACKAGE_LEFT_COUNT"), item_product.iLeftProductCount);
			return;
		}
		if (item_product.iPackageType == 2)
		{
			this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.HOTTIME;
			this._lblProductTitle.text = string.Format("{0}", item_product.sPackageText);
			Singleton<TextureManager>.Instance.WebDownloadCacheMemory(item_product.productImageURL, this._sprBackGround, null, true);
			this._goGrpBtn.SetActive(true);
			this._goSprBackGround.SetActive(true);
			// HOTTIME also accepts product code 3, which QUICKLY rejects.
			if (item_product.iProductType == 1)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_CARDPACK;
			}
			else if (item_product.iProductType == 2)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET1;
			}
			else if (item_product.iProductType == 3)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET2;
			}
			else
			{
				this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
			}
			this._goHighLight.SetActive(false);
			this._goNextPackage.SetActive(false);
			// HOTTIME shows no remaining count, so the label is emptied rather than left with an
			// earlier item's text.
			this._lblLeftPackageCount.text = string.Format("", Array.Empty<object>());
			return;
		}
		if (item_product.iPackageType == 3)
		{
			this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.UNIQUE;
			this._lblProductTitle.text = string.Format("{0}", item_product.sPackageText);
			Singleton<TextureManager>.Instance.WebDownloadCacheMemory(item_product.productImageURL, this._sprBackGround, null, true);
			this._goGrpBtn.SetActive(true);
			this._goSprBackGround.SetActive(true);
			// UNIQUE accepts product code 1 only.
			if (item_product.iProductType == 1)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_CARDPACK;
			}
			else
			{
				this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
			}
			this._goHighLight.SetActive(false);
			this._goNextPackage.SetActive(false);
			// Same iLeftProductCount as QUICKLY, but formatted with the STRING_PACKAGE_COUNT
			// template.
			this._lblLeftPackageCount.text = string.Format(StringPack.GetString("STRING_PACKAGE_COUNT"), item_product.iLeftProductCount);
			return;
		}
		if (item_product.iPackageType == 4)
		{
			this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.DAILY;
			this._lblProductTitle.text = string.Format("{0}", item_product.sPackageText);
			Singleton<TextureManager>.Instance.WebDownloadCacheMemory(item_product.productImageURL, this._sprBackGround, null, true);
			this._goGrpBtn.SetActive(true);
			this._goSprBackGround.SetActive(true);
			if (item_product.iProductType == 1)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_CARDPACK;
			}
			else if (item_product.iProductType == 2)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET1;
			}
			else if (item_product.iProductType == 3)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET2;
			}
			else
			{
				this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
			}
			// The next-package line appears only for a positive delay; zero or a negative value
			// hides it and starts no coroutine.
			if (item_product.iNextPackageTimeSecond > 0)
			{
				this._goNextPackage.SetActive(true);
				// The period word becomes argument 0 of the STRING_PACKAGE_NEXT_PACKAGE template;
				// both Chinese variants pass the same word for daily.
				if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_TC)
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "每日");
				}
				else if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_SC)
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "每日");
				}
				else
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "Daily");
				}
			}
			else
			{
				this._goNextPackage.SetActive(false);
			}
			this._goHighLight.SetActive(false);
			this._lblLeftPackageCount.text = string.Format("", Array.Empty<object>());
			return;
		}
		if (item_product.iPackageType == 5)
		{
			this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.WEEKLY;
			this._lblProductTitle.text = string.Format("{0}", item_product.sPackageText);
			Singleton<TextureManager>.Instance.WebDownloadCacheMemory(item_product.productImageURL, this._sprBackGround, null, true);
			this._goGrpBtn.SetActive(true);
			this._goSprBackGround.SetActive(true);
			if (item_product.iProductType == 1)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_CARDPACK;
			}
			else if (item_product.iProductType == 2)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET1;
			}
			else if (item_product.iProductType == 3)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET2;
			}
			else
			{
				this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
			}
			if (item_product.iNextPackageTimeSecond > 0)
			{
				this._goNextPackage.SetActive(true);
				// Unlike daily and monthly, the weekly word differs between traditional and
				// simplified Chinese.
				if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_TC)
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "每週");
				}
				else if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_SC)
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "每周");
				}
				else
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "Weekly");
				}
			}
			else
			{
				this._goNextPackage.SetActive(false);
			}
			this._goHighLight.SetActive(false);
			this._lblLeftPackageCount.text = string.Format("", Array.Empty<object>());
			return;
		}
		if (item_product.iPackageType == 6)
		{
			this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.MONTHLY;
			this._lblProductTitle.text = string.Format("{0}", item_product.sPackageText);
			Singleton<TextureManager>.Instance.WebDownloadCacheMemory(item_product.productImageURL, this._sprBackGround, null, true);
			this._goGrpBtn.SetActive(true);
			this._goSprBackGround.SetActive(true);
			if (item_product.iProductType == 1)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_CARDPACK;
			}
			else if (item_product.iProductType == 2)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET1;
			}
			else if (item_product.iProductType == 3)
			{
				this._dataItemList._eProductsType = itemBonusPackage.dataItemList.eProductsType.CHIP_TICKET2;
			}
			else
			{
				this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
			}
			if (item_product.iNextPackageTimeSecond > 0)
			{
				this._goNextPackage.SetActive(true);
				if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_TC)
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "每月");
				}
				else if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Chn_SC)
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "每月");
				}
				else
				{
					this.SetRemainNextPackageTime(item_product.iNextPackageTimeSecond, "Monthly");
				}
			}
			else
			{
				this._goNextPackage.SetActive(false);
			}
			this._goHighLight.SetActive(false);
			this._lblLeftPackageCount.text = string.Format("", Array.Empty<object>());
			return;
		}
		// Any other package code sets the enum to NONE and the title to "Error", but leaves
		// visibility, image and count label as the previous SetItem set them.
		this._dataItemList._ePackageType = itemBonusPackage.dataItemList.ePackageType.NONE;
		this._lblProductTitle.text = string.Format("Error", Array.Empty<object>());
	}

	/// <summary>
	/// Plays the lobby button sound, then passes the stored product to its own onClick_Buy, so the
	/// purchase always concerns whatever SetItem last stored.
	/// </summary>
	public void OnClickBuy()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
		this.curInfo.onClick_Buy(this.curInfo);
	}

	/// <summary>
	/// SetItem set remainNextTime to now, so the deadline becomes now plus remainSecond; 3600 puts
	/// it one hour ahead. Earlier coroutines are not stopped, and they read the same field.
	/// </summary>
	private void SetRemainNextTime(int remainSecond)
	{
		this._dataItemList.remainNextTime = this._dataItemList.remainNextTime.AddSeconds((double)remainSecond);
		base.StartCoroutine(this.IEResetRemainNextTime());
	}

	private void SetRemainEndTime(int remainSecond)
	{
		// Same scheme as the wait deadline: now plus the package's remaining lifetime.
		this._dataItemList.remainEndTime = this._dataItemList.remainEndTime.AddSeconds((double)remainSecond);
		base.StartCoroutine(this.IEResetRemainEndTime());
	}

	/// <summary>
	/// Keeps the previous value, the SetItem time, as the base for the shown date. The deadline
	/// counts from remainEndTime, not from now: with end 3600 s and next 86400 s, it lands 90000 s
	/// (25 hours) after SetItem.
	/// </summary>
	private void SetRemainNextPackageTime(int remainSecond, string packageType)
	{
		DateTime tmpRemainNextPackageTime = this._dataItemList.remainNextPackageTime;
		this._dataItemList.remainNextPackageTime = this._dataItemList.remainEndTime.AddSeconds((double)remainSecond);
		base.StartCoroutine(this.IEResetRemainNextPackageTime(packageType, tmpRemainNextPackageTime));
	}

	/// <summary>
	/// The remainder is recomputed from DateTime.Now each pass, so late frames cannot make the
	/// label drift; WaitForSeconds only paces the updates.
	/// </summary>
	private IEnumerator IEResetRemainNextTime()
	{
		for (;;)
		{
			TimeSpan timeSpan = this._dataItemList.remainNextTime - DateTime.Now;
			if (timeSpan <= TimeSpan.Zero)
			{
				break;
			}
			// TimeSpan.Days counts whole days only: 90061 s gives 1 and uses the day template,
			// while 3661 s gives 0 and shows "01:01:01".
			if (timeSpan.Days > 0)
			{
				this._lblNextTime.text = string.Format(StringPack.GetString("STRING_PACKAGE_BUTTON_NEXTBUY2"), timeSpan.Days);
			}
			else
			{
				this._lblNextTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
			yield return new WaitForSeconds(1f);
		}
		// On expiry the label is pinned to zero and reSet raised, but the disabled button group
		// stays visible.
		this._lblNextTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
		this.reSet = true;
		yield break;
	}

	private IEnumerator IEResetRemainEndTime()
	{
		TimeSpan timeSpan;
		for (;;)
		{
			timeSpan = this._dataItemList.remainEndTime - DateTime.Now;
			if (timeSpan <= TimeSpan.Zero)
			{
				break;
			}
			// With at least one whole day left, only the day count goes to
			// STRING_PACKAGE_FINISH_2. Otherwise hours, minutes and seconds fill arguments 0 to 2
			// of STRING_PACKAGE_FINISH_1.
			if (timeSpan.Days > 0)
			{
				this._lblPackageEnd.text = string.Format(StringPack.GetString("STRING_PACKAGE_FINISH_2"), timeSpan.Days);
			}
			else
			{
				this._lblPackageEnd.text = string.Format(StringPack.GetString("STRING_PACKAGE_FINISH_1"), timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
			}
			yield return new WaitForSeconds(1f);
		}
		// Once the end time passes, the label switches to the argument-free
		// STRING_PACKAGE_FINISH_3 text before reSet is raised.
		this._lblPackageEnd.text = string.Format(StringPack.GetString("STRING_PACKAGE_FINISH_3"), Array.Empty<object>());
		this.reSet = true;
		yield break;
	}

	/// <summary>
	/// Shows a calendar date rather than a ticking time. On the first pass the base is the SetItem
	/// time, so the date lands on the deadline, 25 hours ahead in the example above. Year, month
	/// and day fill arguments 1 to 3 after the period word.
	/// </summary>
	private IEnumerator IEResetRemainNextPackageTime(string packageType, DateTime tmpRemainNextPackageTime)
	{
		for (;;)
		{
			TimeSpan timeSpan = this._dataItemList.remainNextPackageTime - DateTime.Now;
			DateTime dateTime = tmpRemainNextPackageTime + timeSpan;
			if (timeSpan <= TimeSpan.Zero)
			{
				break;
			}
			this._lblNextPackage.text = string.Format(StringPack.GetString("STRING_PACKAGE_NEXT_PACKAGE"), new object[]
			{
				packageType,
				dateTime.Year,
				dateTime.Month,
				dateTime.Day
			});
			yield return new WaitForSeconds(1f);
		}
		// On expiry only reSet is raised; the label keeps its last date.
		this.reSet = true;
		yield break;
	}

	/// <summary>
	/// Shared by SetItem and all three coroutines, which read its deadlines on every pass, so
	/// changing a deadline changes what a running countdown shows.
	/// </summary>
	public itemBonusPackage.dataItemList _dataItemList = new itemBonusPackage.dataItemList();

	/// <summary>
	/// Set by SetItem and handed back to its own callback by OnClickBuy.
	/// </summary>
	public Product_Bonus curInfo;

	/// <summary>
	/// The public GameObject fields are not looked up by InitUI; SetItem and ClassifyType use them
	/// directly to switch groups on and off.
	/// </summary>
	public GameObject _goHighLight;

	private UILabel _lblLeftPackageCount;

	public GameObject _goGrpBtn;

	public GameObject _goBuyAble;

	private UISprite _sprPackagebtnAble;

	private UILabel _lblPackagePrice;

	private UISprite _sprPackageEffect;

	public GameObject _goBuyDisalbe;

	private UISprite _sprPackagebtnDisalbe;

	private UILabel _lblNextPurchase;

	private UISprite _sprPackageNt;

	private UILabel _lblNextTime;

	public GameObject _goSprBackGround;

	private UITexture _sprBackGround;

	private UILabel _lblProductTitle;

	private UILabel _lblBonusPercent;

	private UILabel _lblPackageEnd;

	public GameObject _goNextPackage;

	private UISprite _sprNextPackageBg;

	private UILabel _lblNextPackage;

	public UIButton btn_Buy;

	/// <summary>
	/// Raised by whichever countdown reaches zero and cleared at the end of each SetItem.
	/// </summary>
	public bool reSet;

	public class dataItemList
	{
		/// <summary>
		/// Returns every field to its default, with DateTime(0L) being DateTime.MinValue; SetItem
		/// replaces the three deadlines right after this call.
		/// </summary>
		public void Initialization()
		{
			this.strMallCode = null;
			this.nItemType = 0;
			this.nItemCount = 0;
			this.strBonusPercent = null;
			this.nPackagePrice = 0;
			this.strPackageImage = null;
			this.bBuyYN = false;
			this.nNectTimeSecond = 0;
			this.nLeftProductsCount = 0;
			this.nEndTimeSecond = 0;
			this.remainNextTime = new DateTime(0L);
			this.remainEndTime = new DateTime(0L);
			this.remainNextPackageTime = new DateTime(0L);
			this._ePackageType = itemBonusPackage.dataItemList.ePackageType.NONE;
			this._eProductsType = itemBonusPackage.dataItemList.eProductsType.NONE;
		}

		public itemBonusPackage.dataItemList.ePackageType _ePackageType;

		public itemBonusPackage.dataItemList.eProductsType _eProductsType;

		public string strMallCode;

		public int nItemType;

		public int nItemCount;

		public string strBonusPercent;

		public int nPackagePrice;

		public string strPackageImage;

		public bool bBuyYN;

		public int nNectTimeSecond;

		public int nLeftProductsCount;

		public int nEndTimeSecond;

		public DateTime remainNextTime;

		public DateTime remainEndTime;

		public DateTime remainNextPackageTime;

		/// <summary>
		/// Members are numbered from zero, so iPackageType n maps to member n-1, and NONE marks
		/// codes outside 1 to 6.
		/// </summary>
		public enum ePackageType
		{
			QUICKLY,
			HOTTIME,
			UNIQUE,
			DAILY,
			WEEKLY,
			MONTHLY,
			NONE
		}

		/// <summary>
		/// iProductType 1 to 3 map to the first three members in order; NONE stays when a package
		/// type rejects the code.
		/// </summary>
		public enum eProductsType
		{
			CHIP_CARDPACK,
			CHIP_TICKET1,
			CHIP_TICKET2,
			NONE
		}
	}
}
