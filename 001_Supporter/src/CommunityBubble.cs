/*
 * A tappable bubble for one preset community message. Set_Bubble stores its sequence number and
 * seat, sets its text, sets invert on left-hand types and hooks the click handler. The click sends
 * the message code for that seat and then closes the community popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class CommunityBubble : MonoBehaviour
{
    public enum E_Type
    {
        Left_SpeachType,
        Right_SpeachType,
        Left_ButtonType,
        Right_ButtonType,
    };
    public E_Type type = E_Type.Left_ButtonType;

	int _contentSeq;
	UISprite sprBubble;
	public UILabel lblCommunityMSG;
	sbyte _seat;
	public string _actionType = "";
    public PlayableUser _user;

    private UIButton btnBubble = null;

    void OnDestroy()
    {
        if (null != btnBubble)
        {
            EventDelegate.Remove(btnBubble.onClick, OnBubbleClick);
        }
        btnBubble = null;
        sprBubble = null;
        lblCommunityMSG = null;
        _user = null;
    }

    public void Set_Bubble(int __iContentSeq , sbyte __sbSeat, string __strText, string __strActionType, E_Type __eType)
	{
        _contentSeq = __iContentSeq;
        _seat = __sbSeat;
        sprBubble = this.gameObject.GetComponent<UISprite>();

        // Both left-hand types set invert on the bubble sprite, while right-hand types leave it as
        // the prefab has it.
        if (__eType.Equals(E_Type.Left_ButtonType) || __eType.Equals(E_Type.Left_SpeachType))
        {
            sprBubble.invert = true;
        }

        lblCommunityMSG.text = __strText;
        _actionType = __strActionType;
        AddOnClickEvent();
    }

	public void AddOnClickEvent()
	{
        btnBubble = this.gameObject.GetComponent<UIButton>();
        EventDelegate.Add(btnBubble.onClick, OnBubbleClick);
	}	

	public void OnBubbleClick()
	{
        // With a negative seat the click sends nothing and leaves the popup open.
        if (_seat < 0)
            return;

        // Only the sequence code is sent, so content 12 goes out as <12~>.
        str_ChatProtocol = string.Format("<{0}~>", _contentSeq);

        SendPacketManager.Send_MPBT_SysMsg(GameManager.Instance.ActiveServerID, 1, _seat, str_ChatProtocol);
        if (_user != null)
        {
            _user.EvtUser_DeactiveCommunityButton();
        }

        PopupManager.Instance.CloseCommunityPopup();
	}
    private string str_ChatProtocol = "";
}
