/*
 * Raise-amount keypad that checks the typed number plus floorNum against the controller's minimum
 * and maximum raise. UpdateGuide is handed to the base keypad as its callback in place of the
 * caller's. It shows the guide button while the amount is out of range and tells the controller
 * whether the bet equals the account. The max and guide buttons replace the input with a limit
 * value.
 */
using UnityEngine;
using System;

public class KeyPadRaise : KeyPad
{

    [SerializeField] EventBetButtonController _EventBetButtonController;
    [SerializeField] GameObject _BtnGuide;

    public override void InitKeyPad(long _startMoney, bool isGold, bool isTournament, DOT_LABEL_TYPE _label, Action CallBack = null)
    {
        base.InitKeyPad(_startMoney, isGold, isTournament, _label, UpdateGuide);
    }

    public override bool IsInputRange()
    {
        // Without a controller both limits are 0, so any positive amount counts as over. With min
        // 200 and max 1000, typing 500 with floorNum 0 gives 500, which is in range.
        long minRaise = _EventBetButtonController ? _EventBetButtonController.GetMyMinRaise() : 0;
        long maxRaise = _EventBetButtonController ? _EventBetButtonController.GetMyMaxRaise() : 0;
        long buttonMoney = GetInputNumber() + floorNum;
        bool isUnder = buttonMoney < minRaise;
        bool isOver = buttonMoney > maxRaise;

        return !(isUnder || isOver);
    }
    public override string UpdateText()
    {
        base.UpdateText();
        return "";
    }

    public override void SetDefaultColor()
    {
        base.SetDefaultColor();
    }

    public override void SetErrorColor()
    {
        base.SetErrorColor();
    }

    public void SetIntDotUI(ushort _GameKind, long lBBlind)
    {

        if (isGold)
        {
            // On gold tables a big blind below 1000 picks the DOT label; every other case uses
            // NUMBER_ZERO.
            if (lBBlind < 1000)
            {
                SetUIDot(DOT_LABEL_TYPE.DOT);
            }
            else
            {
                SetUIDot(DOT_LABEL_TYPE.NUMBER_ZERO);
            }
        }
        else
        {
            SetUIDot(DOT_LABEL_TYPE.NUMBER_ZERO);
        }
    }

    public void UpdateGuide()
    {
        if (null == _EventBetButtonController)
            return;

        bool isErrorState = !IsInputRange();
        long userMoney = _EventBetButtonController.Get64Account();
        long inputMoney = _EventBetButtonController.GetInputBetMoney(false);

        // All-in is judged from the controller's own bet money, not from the keypad's number.
        bool isAllin = userMoney == inputMoney;
        _EventBetButtonController.UpdateAllinState(isAllin);

        _BtnGuide.SetActive(isErrorState);

    }


    public void OnClickBtnClear()
    {
        ClearText();
    }

    public void OnClickBtnArrow()
    {
        // floorNum is reset before the last character is removed, so later range checks use only
        // the typed digits.
        ClearFloorNum();
        BackText();
    }

    public void OnClickBtnMax()
    {
        // The input state is reset so that the max value is entered as a fresh number.
        isFirstInputNumber = true;
        ClearStringBuilder();

        long maxRaise = _EventBetButtonController.GetMyMaxRaise();
        string maxRaiseString = GetStringToValue((long)maxRaise);
        OnClickNumber(maxRaiseString);


    }

    public void OnClickBtnGuide()
    {
        long minRaise = _EventBetButtonController ? _EventBetButtonController.GetMyMinRaise() : 0;
        long maxRaise = _EventBetButtonController ? _EventBetButtonController.GetMyMaxRaise() : 0;
        long buttonMoney = GetInputNumber() + floorNum;
        bool isUnder = buttonMoney < minRaise;
        bool isOver = buttonMoney > maxRaise;
        string listInputmMoney = "0";

        // Below range gives min and above range gives max. In range gives 0, so "0" is entered.
        // For example, a sum of 50 with min 200 becomes 200.
        long setRaise = isUnder ? minRaise : isOver ? maxRaise : 0;
        listInputmMoney = GetStringToValue((long)setRaise);

        ClearStringBuilder();
        OnClickNumber(listInputmMoney);
    }

    public void OnClickBtnBack()
    {
        if (_EventBetButtonController)
            _EventBetButtonController.OnClickBtnBack(null);

        SetDefaultColor();
    }
}
