/*
 * Shows the confirmation popup for a newbie daily bonus, filling its image, title and message
 * labels from static reward state on NewbieBonusPopupItem, GlobalData and NewbieBonusPopupView
 * when Start runs. The last-reward flag decides which of two item groups is visible; otherwise the
 * day count decides whether the double label appears. Once the labels are set, the scroll view and
 * grid are laid out again and sprung into place. The close button hands the popup back to
 * PopupManager.
 */
using UnityEngine;

public class NewbieBonusOkPopup : PopupBase
{
	[Header("-----◈ [ Need Binding ][ Always View ]")]
	[SerializeField]
	public UISprite _sprImg;

	[SerializeField]
	private UILabel _lblDouble;

	[SerializeField]
	private UILabel[] _lblTitle;

	[SerializeField]
	private UILabel[] _lblPreLastTitle;

	[SerializeField]
	private UILabel[] _lblLastTitle;

	[SerializeField]
	private UILabel[] _lblMessage;

	[SerializeField]
	private UILabel[] _lblLastMessage;

	[SerializeField]
	private GameObject[] _goItemPresent;

	[SerializeField]
	private GameObject[] _goLastItemPresent;

	private Transform m_btnCaution;

	private UIEventListener m_CloseEvnet;

	private UIScrollView m_UIScrollView;

	private UIGrid m_UIGrid;

	protected override void Start()
	{
		// The close button and scroll view are found by fixed hierarchy paths, so renaming or
		// moving those objects makes Start throw a null reference.
		Transform transform = base.transform.Find("Anchor(Center)/Popup_Container(NonAchored)/inbox_btn_004");
		m_CloseEvnet = transform.GetComponent<UIEventListener>();
		m_CloseEvnet.onClick = OnClickClose;
		m_UIScrollView = base.transform.Find("Anchor(Center)/Popup_Container(NonAchored)/scr").GetComponent<UIScrollView>();
		m_UIGrid = m_UIScrollView.GetComponentInChildren<UIGrid>();
		if (_sprImg != null)
		{
			_sprImg.spriteName = NewbieBonusPopupItem._todayRewardSprite;
			// MakePixelPerfect resizes the sprite to the native size of the newly assigned sprite.
			_sprImg.MakePixelPerfect();
		}
		if (_lblTitle != null)
		{
			// Both branches divide the stored reward value by ten with integer division before
			// formatting, so 50000 becomes 5000. The chip branch appends the chips text; the other
			// appends the buy-in and ticket texts.
			string text = ((!NewbieBonusPopupItem._todayChip) ? $"{GameManager.Instance.ToStringMoney(NewbieBonusPopupItem._todayRewardValue / 10)} {StringPack.GetString("STRING_BUYIN_U")} {StringPack.GetString("STRING_TICKET_U")}" : $"{GameManager.Instance.ToStringMoney(NewbieBonusPopupItem._todayRewardValue / 10)} {StringPack.GetString("STRING_CHIPS_U")}");
			for (int i = 0; i < _lblTitle.Length; i++)
			{
				_lblTitle[i].text = text;
			}
		}
		if (_lblMessage != null)
		{
			for (int j = 0; j < _lblMessage.Length; j++)
			{
				// The same formatted message goes to every label, with the day count filling the
				// format placeholder.
				_lblMessage[j].text = string.Format(StringPack.GetString("STRING_NEWBIE_CHECK_POPUP_1"), GlobalData._lastDayCount);
			}
		}
		if (NewbieBonusPopupView.onLastReward)
		{
			// _goLastItemPresent, _lblPreLastTitle, _lblLastTitle and _lblLastMessage are indexed
			// by the length of _goItemPresent, so each must hold at least as many entries.
			for (int k = 0; k < _goItemPresent.Length; k++)
			{
				_goItemPresent[k].SetActive(false);
				_goLastItemPresent[k].SetActive(true);
				// The last-reward titles use fixed amounts rather than the stored reward value.
				_lblPreLastTitle[k].text = $"{GameManager.Instance.ToStringMoney(550000L)} {StringPack.GetString("STRING_BUYIN_U")} {StringPack.GetString("STRING_TICKET_U")}";
				_lblLastTitle[k].text = $"{GameManager.Instance.ToStringMoney(1000000L)} {StringPack.GetString("STRING_CHIPS_U")}";
				_lblLastMessage[k].text = string.Format(StringPack.GetString("STRING_NEWBIE_CHECK_POPUP_2"), GlobalData._lastDayCount);
			}
		}
		else
		{
			for (int l = 0; l < _goItemPresent.Length; l++)
			{
				_goItemPresent[l].SetActive(true);
				_goLastItemPresent[l].SetActive(false);
			}
			// The double label is shown only when the day count is exactly 8. The last-reward
			// branch leaves it as the scene has it.
			if (GlobalData._lastDayCount == 8)
			{
				_lblDouble.gameObject.SetActive(true);
			}
			else
			{
				_lblDouble.gameObject.SetActive(false);
			}
		}
		// Layout runs first so that the spring moves the panel from the reset position to 37 units
		// up, with strength 10.
		UpdateScrollView();
		SpringPanel.Begin(m_UIScrollView.gameObject, Vector3.up * 37f, 10f);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	public void OnClickClose(GameObject obj)
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		PopupManager.Instance.ClosePopup(this);
		// Clearing the listener after closing stops a second click from closing the popup again.
		m_CloseEvnet.onClick = null;
	}

	private void UpdateScrollView()
	{
		// Each step is skipped when its component was not found, so a missing grid still lets the
		// scroll view reset.
		if (null != m_UIScrollView)
		{
			m_UIScrollView.ResetPosition();
		}
		if (null != m_UIGrid)
		{
			m_UIGrid.Reposition();
		}
	}
}
