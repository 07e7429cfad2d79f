/*
 * Shows the rewards gained in the mini game as a scrolling row of present items, one entry per
 * reward group fetched from ObserverMiniGame. Start wires the close button, prepares the scroll
 * view and then fills it; SetItem clears the gained list after building the row. Closing posts a
 * money update only when a game chip entry was shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGameRewardPopup : PopupBase, IPopupOption_CloseOnCurtainClick {
	private Transform 	m_btnCaution;
	private UIEventListener m_CloseEvnet;
	private UIScrollView 	m_UIScrollView;
	private UIGrid			m_UIGrid;


	private bool            IsHaveGameChip = false;
    [SerializeField]
    GameObject m_ResItemPresent;		
	protected override void Start ()
	{
		Transform tfClose = base.transform.Find("Anchor(Center)/Popup_Container(NonAchored)/inbox_btn_004");
		m_CloseEvnet = tfClose.GetComponent<UIEventListener>();
		m_CloseEvnet.onClick = OnClickClose;
		m_UIScrollView = base.transform.Find("Anchor(Center)/Popup_Container(NonAchored)/scr").GetComponent<UIScrollView>();
		m_UIGrid = m_UIScrollView.GetComponentInChildren<UIGrid>();
		UpdateScrollView();
		// Springs the scroll view toward y 37 before the items exist; SetItem springs it again
		// once the row is built.
		SpringPanel.Begin(m_UIScrollView.gameObject, Vector3.up * 37f, 10f);
		SetItem();
	}
	void SetItem()
	{
		int count = 0;

        List<long> _IDs = null;

		// The list fetched for key 1 is shown as a single game chip entry built from its first ID.
		if(ClassSingleton<ObserverMiniGame>.Instance.GetListToType(1,out _IDs))
		{
			GameObject go = NGUITools.AddChild(m_UIGrid.gameObject, m_ResItemPresent);
			go.GetComponent<itemPresent>().SetItem(ITEM_TYPE.GAME_CHIP, _IDs[0], 0,false);
			go.SetActive(true);
			count++;
            IsHaveGameChip = true;
		}
        
        if (ClassSingleton<ObserverMiniGame>.Instance.GetListToType(2,out _IDs))
        {
            // Tickets with the same ID are merged into one entry with a count; e.g. IDs 5, 5, 7
            // become entry 5 x2 and entry 7 x1.
            Dictionary<long, int> mother = new Dictionary<long, int>();
            for (int i = 0; i < _IDs.Count; ++i)
            {
                if (mother.ContainsKey(_IDs[i]))
                {
                    mother[_IDs[i]] += 1;
                }
                else
                {
                    mother.Add(_IDs[i],1);
                }
            }
            foreach (KeyValuePair<long, int> pitem in mother)
            {
                GameObject go = NGUITools.AddChild(m_UIGrid.gameObject, m_ResItemPresent);
                go.GetComponent<itemPresent>().SetItem(ITEM_TYPE.TICKET, pitem.Key, pitem.Value, false);
                go.SetActive(true);
                count++;
            }
        }
        
        // The list fetched for key 3 becomes a single nine-card pack entry from its first ID.
        if (ClassSingleton<ObserverMiniGame>.Instance.GetListToType(3,out _IDs))

		{
			GameObject go = NGUITools.AddChild(m_UIGrid.gameObject, m_ResItemPresent);
			go.GetComponent<itemPresent>().SetItem(ITEM_TYPE.CARD_PACK_NINE, _IDs[0],0,false);
			go.SetActive(true);
			count++;
		}

		m_UIGrid.Reposition();
		m_UIScrollView.ResetPosition();
		// Scroll target moves 150 left per extra entry; three entries give x = -300.
		Vector3 _tarPos = new Vector3((count - 1) * -150, 19, 0);
		SpringPanel.Begin(m_UIScrollView.gameObject, _tarPos, 200f);

        // Runs after the entries are built from the gained lists.
        ClassSingleton<ObserverMiniGame>.Instance.SetClearGainItem();
    }
	protected override void OnEnable ()
	{
		base.OnEnable();
	}
	public void OnClickClose(GameObject obj)
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		PopupManager.Instance.ClosePopup (this);

		// Drops the click handler so the popup cannot close twice; the money refresh is sent only
		// if a game chip was listed.
		m_CloseEvnet.onClick = null;
        if (IsHaveGameChip)
        {
            EventManager.Instance.OnEvtPut(EParam.Evt_UpdateMoney);
        }
    }
	private void UpdateScrollView()
	{
		if(null != m_UIScrollView)
		{
			m_UIScrollView.ResetPosition();
		}
		if(null != m_UIGrid)
		{
			m_UIGrid.Reposition();
		}
	}	
}
