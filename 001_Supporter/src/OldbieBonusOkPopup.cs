/*
 * Shows the attendance reward confirmation. Start finds its close button, scroll view and grid by
 * fixed child paths, then fills labels from static state in OldbieBonusPopupItem,
 * OldbieBonusPopupView and GlobalData. OldbieBonusPopupView.onLastReward picks between the normal
 * present layout and a last-reward layout. Closing plays a button sound, asks PopupManager to
 * close this popup and unhooks the click handler.
 */
using SimpleJSON;
using UnityEngine;

public class OldbieBonusOkPopup : PopupBase
{
    [Header("-----◈ [ Need Binding ][ Always View ]")] 
    [SerializeField] private UISprite _sprImg;
    [SerializeField] private UILabel _lblDouble;
    [SerializeField] private UILabel[] _lblTitle;
    [SerializeField] private UILabel[] _lblPreLastTitle;
    [SerializeField] private UILabel[] _lblLastTitle;
    [SerializeField] private UILabel[] _lblMessage;
    [SerializeField] private UILabel[] _lblLastMessage;
    [SerializeField] private GameObject[] _goItemPresent;
    [SerializeField] private GameObject[] _goLastItemPresent;
    
    private Transform m_btnCaution;
    private UIEventListener m_CloseEvnet;
    private UIScrollView m_UIScrollView;
    private UIGrid m_UIGrid;
    /// <summary>
    /// The child lookups go by object name, so renaming those prefab objects makes Start throw
    /// before any label is set.
    /// </summary>
    protected override void Start()
    {
        Transform btnCaution = base.transform.Find("Anchor(Center)/Popup_Container(NonAchored)/inbox_btn_004");
        m_CloseEvnet = btnCaution.GetComponent<UIEventListener>();
        m_CloseEvnet.onClick = OnClickClose;
        m_UIScrollView = transform.Find("Anchor(Center)/Popup_Container(NonAchored)/scr").GetComponent<UIScrollView>();
        m_UIGrid = m_UIScrollView.GetComponentInChildren<UIGrid>();

        if (this._sprImg != null)
        {
            this._sprImg.spriteName = OldbieBonusPopupItem._todayRewardSprite;
            this._sprImg.MakePixelPerfect();
        }
        
        if (this._lblTitle != null)
        {
            string title;

            // The reward value is shown at one tenth, so 50000 is passed on as 5000. _todayChip
            // false labels it a buy-in ticket; true labels it chips.
            if (OldbieBonusPopupItem._todayChip == false)
                title = string.Format("{0} {1} {2}", GameManager.Instance.ToStringMoney((OldbieBonusPopupItem._todayRewardValue/10), Define.eMoneyType.MONEY_DEFAULT, true), StringPack.GetString("STRING_BUYIN_U"), StringPack.GetString("STRING_TICKET_U"));
            else
                title = string.Format("{0} {1}", GameManager.Instance.ToStringMoney((OldbieBonusPopupItem._todayRewardValue/10), Define.eMoneyType.MONEY_DEFAULT, true), StringPack.GetString("STRING_CHIPS_U"));

            for (int i = 0; i < this._lblTitle.Length; ++i)
                this._lblTitle[i].text = title;
        }
        
        if (this._lblMessage != null)
        {
            for (int i = 0; i < this._lblMessage.Length; ++i)
                this._lblMessage[i].text = string.Format(StringPack.GetString("STRING_NEWBIE_CHECK_POPUP_1"), GlobalData._lastDayCount);
        }

        // Swaps each normal present for its last-reward counterpart and fills fixed amounts. The
        // companion arrays are indexed by _goItemPresent positions, so each must be at least that
        // long.
        if (OldbieBonusPopupView.onLastReward == true)
        {
            for (int i = 0; i < this._goItemPresent.Length; ++i)
            {    
                this._goItemPresent[i].SetActive(false);
                this._goLastItemPresent[i].SetActive(true);

                this._lblPreLastTitle[i].text = string.Format("{0} {1}", GameManager.Instance.ToStringMoney(300000, Define.eMoneyType.MONEY_DEFAULT, true), StringPack.GetString("STRING_CHIPS_U"));
                this._lblLastTitle[i].text = string.Format("{0} {1} {2}", GameManager.Instance.ToStringMoney(550000, Define.eMoneyType.MONEY_DEFAULT, true), StringPack.GetString("STRING_BUYIN_U"), StringPack.GetString("STRING_TICKET_U"));
                this._lblLastMessage[i].text = string.Format(StringPack.GetString("STRING_NEWBIE_CHECK_POPUP_2"), GlobalData._lastDayCount);
            }
        }
        else
        {
            for (int i = 0; i < this._goItemPresent.Length; ++i)
            {    
                this._goItemPresent[i].SetActive(true);
                this._goLastItemPresent[i].SetActive(false);
            }

            // Shown only for an attendance count of exactly 7. The last-reward branch never sets
            // this label, so it keeps whatever state it already had.
            if (GlobalData._lastDayCount == 7)
                _lblDouble.gameObject.SetActive(true);
            else
                _lblDouble.gameObject.SetActive(false);
        }

        UpdateScrollView();
        // Springs the scroll view's panel toward local position (0, 37, 0) with strength 10, after
        // the grid has been repositioned.
        SpringPanel.Begin(m_UIScrollView.gameObject, Vector3.up * 37.0f, 10.0f);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public void OnClickClose(GameObject obj)
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        PopupManager.Instance.ClosePopup(this);
        // With the handler removed, further clicks on this button do nothing.
        m_CloseEvnet.onClick = null;
    }

    private void UpdateScrollView()
    {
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
