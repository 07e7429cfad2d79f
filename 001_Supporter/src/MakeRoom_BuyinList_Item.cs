/*
 * One entry in the make-room popup's stake dropdown. Set_Data stores the stake and client type and
 * styles the label for normal, selected or unusable entries. For usable entries it also hooks the
 * button click, so OnClick_Item passes both values to the popup's callback. Release unhooks the
 * click and destroys the entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MakeRoom_BuyinList_Item : MonoBehaviour
{
    public delegate void Callback_OnClick(byte __clientType, long __buyin);

    /// <summary>
    /// notuse marks a stake above the account gold, and such entries get no click handler.
    /// </summary>
    public enum State
    {
        NONE = -1,

        normal,
        selected,
        notuse,
    }

    [SerializeField] private UILabel        _lbl_Money;
    [SerializeField] private GameObject     _spr_Seletected;

    private UIButton    COMP_Button  { get { return GetComponent<UIButton>();  } }
    
    private State   _state              = State.NONE;
    private byte    _clientType         = (byte)FieldGameRule.ENUM_FIELD_TYPE.FIELD_NORMAL;
    private long    _buyin              = 0;

    private Callback_OnClick _callback_OnClick;
    

    // --------------------------------------------------
    // Action
    // --------------------------------------------------
    public void Set_Data(State __state, byte __clientType, long __money, Callback_OnClick __callback)
    {        
        _state          = __state;
        _clientType     = __clientType;
        _buyin          = __money;

        _lbl_Money.text = GameManager.Instance.GoldToStringMoney(__money, Define.eMoneyType.MONEY_DEFAULT, false, true);

        // Selected entries get a white outlined label and the selection sprite. Other entries have
        // no outline and are gray when unusable or blue otherwise.
        if (State.selected == __state)
        {
            _lbl_Money.effectStyle = UILabel.Effect.Outline8;
            _lbl_Money.color = Color.white;

            _spr_Seletected.SetActive(true);
        }
        else
        {
            _lbl_Money.effectStyle = UILabel.Effect.None;
            
            if (State.notuse == __state)
            {
                _lbl_Money.color = new Color(136f / 255f, 136f / 255, 136f / 255f);
            }
            else
            {
                _lbl_Money.color = new Color(135f / 255f, 167 / 255f, 219f / 255f);
            }
        }

        if (State.normal == __state ||
            State.selected == __state)
        {
            // Only usable entries get the click handler and the callback, so _callback_OnClick
            // stays null for a notuse entry.
            EventDelegate.Add(COMP_Button.onClick, new EventDelegate.Callback(OnClick_Item));            

            _callback_OnClick = __callback;
        }
    }    

    public void OnClick_Item()
    {
        // Ignores clicks until a usable Set_Data has stored a callback.
        if(null == _callback_OnClick)
            return;

        _callback_OnClick(_clientType, _buyin);
    }

    public void Release()
    {
        // The click is unhooked before the object is destroyed, so the entry being removed no
        // longer reaches the popup.
        EventDelegate.Remove(COMP_Button.onClick, new EventDelegate.Callback(OnClick_Item));

        Destroy(gameObject);
    }

    // --------------------------------------------------
    // Unity
    // --------------------------------------------------
    void Start()
    {
        
    }
}
