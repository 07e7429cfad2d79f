/*
 * Fills and animates the bonus-spin info panel. It shows the spin-coin count, a countdown to when
 * the coins end, and two ladders of bonus percentages with the player's current spin grade and
 * user grade highlighted. SetInfoPanel stores the server response, starts the countdown under one
 * key on the shared StopWatchManager, fills the labels and calls ShowInfoPanel. ShowInfoPanel's
 * two coroutines wait 0.9 s, highlight the current grade in each ladder with a fade and a 60-unit
 * slide, and then set the popup's spin state to INIT. The countdown loop is removed in Anim_Hide
 * and in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusSpin_InfoPanel : MonoBehaviour
{

    [Header("MainController")]
    public BonusSpinPopup bonusSpinPopup;

    [Header("UI")]
    public GameObject[] obj_SpinGrade_Selected;
    public UILabel[] lbl_SpinGrade_Selected_value;
    public GameObject[] obj_UserGrade_Selected;
    public UILabel[] lbl_UserGrade_Selected_value;

    public UILabel[] lbl_SpinGrade_value;
    public UILabel[] lbl_UserGrade_value;

    public UILabel lbl_StarAmount;
    public UILabel lbl_RemainTime;

    public UIButton btn_Info;

    /// <summary>
    /// The response last given to SetInfoPanel. The highlight coroutines read its grades after
    /// their 0.9 s wait, so it must still hold a response at that point.
    /// </summary>
    APIBonusSpin_UserInfo_Res __curInfo;
    public Animation myAnim;

    void Start()
    {
        EventDelegate.Add(btn_Info.onClick, OnClick_btnInfo);
    }

    void OnClick_btnInfo()
    {
        Singleton<ToolTip>.Instance.Open(btn_Info.transform, new Vector2(510, 240), StringPack.GetString("STRING_SPIN_BONUS_SPIN_COIN_ENDTIME_TOOLTIP_TITLE"), StringPack.GetString("STRING_SPIN_BONUS_SPIN_COIN_ENDTIME_TOOLTIP"), UIWidget.Pivot.Top, true, "PopUp", null, false);
    }

    void Update()
    {

    }

    /// <summary>
    /// In result mode the panel is only hidden, and info may be null. Otherwise info must be
    /// non-null, because its remaining time, coin count and both grade lists are read directly.
    /// Each list's length decides how many labels get filled, so every label array needs at least
    /// that many entries.
    /// </summary>
    public void SetInfoPanel(bool isResult, APIBonusSpin_UserInfo_Res info = null)
    {
        __curInfo = info;
        if (isResult)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        StartStopWatch(info.SpinCoinRemainingTime);
        lbl_StarAmount.text = info.SpinCoin.ToString();
        SetUserGradeInfo(info.UserGradeList);
        SetSpinGradeInfo(info.SpinGradeList);
        ShowInfoPanel();
    }

    void SetUserGradeInfo(APIBonusSpin_UserInfo_Res.UserGradeListInfo[] userGradeList)
    {
        // The plain label and the highlighted label of a row get the same text. For example, a
        // BonusPercent of 20 shows as "+20%".
        for (int i = 0; i < userGradeList.Length; i++)
        {
            lbl_UserGrade_Selected_value[i].text = string.Format("+{0}%", userGradeList[i].BonusPercent);
            lbl_UserGrade_value[i].text = string.Format("+{0}%", userGradeList[i].BonusPercent);
        }
    }

    void SetSpinGradeInfo(APIBonusSpin_UserInfo_Res.SpinGradeListInfo[] spinGradeList)
    {
        for (int i = 0; i < spinGradeList.Length; i++)
        {
            lbl_SpinGrade_value[i].text = string.Format("+{0}%", spinGradeList[i].BonusPercent);
            lbl_SpinGrade_Selected_value[i].text = string.Format("+{0}%", spinGradeList[i].BonusPercent);
        }
    }

    /// <summary>
    /// Makes the element at curIndex the only highlight. That element is activated and faded in
    /// from alpha 0 over 0.3 s. Other elements that are still active fade out over 0.1 s and are
    /// deactivated in OnActionComplete_FadeOut. Inactive ones have any running iTween stopped and
    /// stay off. Elements are cast to GameObject, so T has to be GameObject for the cast to yield
    /// an object.
    /// </summary>
    public void SetSelected<T>(T[] t, int curIndex)
    {
        for (int i = 0; i < t.Length; i++)
        {
            GameObject tempObj = t[i] as GameObject;
            if (i == curIndex)
            {
                tempObj.gameObject.SetActive(true);
                Action_FadeChage(tempObj);
            }
            else if (tempObj.activeSelf)
            {
                Action_FadeChage(tempObj, true);
            }
            else
            {
                iTween.Stop(tempObj);
                tempObj.gameObject.SetActive(false);
            }
        }
    }

    void SetData(APIBonusSpin_UserInfo_Res info)
    {
        __curInfo = info;
    }

    public void ShowInfoPanel()
    {
        // The spin ladder's highlight slides in from the right and the user ladder's from the
        // left.
        StartCoroutine(Scheduler_Selected_StartOn(obj_SpinGrade_Selected, false));
        StartCoroutine(Scheduler_Selected_StartOn(obj_UserGrade_Selected, true));
    }

    IEnumerator Scheduler_Selected_StartOn(GameObject[] objArray, bool isReverse)
    {
        yield return YieldCache.WaitForSeconds(0.9f);

        // objArray must be non-empty. The ladder is chosen by the first element's name. A name
        // containing "Spin" uses SpinGrade; any other name uses UserGrade. Grades are 1-based, so
        // SpinGrade 3 highlights index 2.
        if (objArray[0].name.Contains("Spin"))
        {
            SetSelected(objArray, __curInfo.SpinGrade - 1);
            Action_SelectOn(objArray[__curInfo.SpinGrade - 1], isReverse);
        }
        else
        {
            SetSelected(obj_UserGrade_Selected, __curInfo.UserGrade - 1);
            Action_SelectOn(objArray[__curInfo.UserGrade - 1], isReverse);
        }

        // Runs at the end of each coroutine, so one ShowInfoPanel call sets INIT twice, both about
        // 0.9 s after the call.
        bonusSpinPopup.SetSpinState(BonusSpinPopup.SpinState.INIT);
    }


    /// <summary>
    /// Moves the target 60 units along x (right, or left when isReverse is set). It then tweens
    /// back to its original local x over 0.3 s with an overshooting ease, so it appears to slide
    /// into place.
    /// </summary>
    void Action_SelectOn(GameObject obj_Target, bool isReverse)
    {
        Vector3 tempEndPos = obj_Target.transform.localPosition;
        Vector3 tempPos;
        tempPos = new Vector3();
        tempPos = obj_Target.transform.localPosition;

        if (!isReverse)
        {
            tempPos.x += 60.0f;
        }
        else
        {
            tempPos.x -= 60.0f;
        }


        obj_Target.transform.localPosition = tempPos;
        iTween.MoveTo(obj_Target.gameObject, iTween.Hash("x", tempEndPos.x, "time", 0.3f, "isLocal", true, "easeType", iTween.EaseType.easeOutBack));
    }




    /// <summary>
    /// Named by string as the oncomplete handler in Action_FadeChage. iTween calls it on this
    /// panel's GameObject with the faded object as the parameter, so the name must stay exactly as
    /// it is.
    /// </summary>
    public void OnActionComplete_FadeOut(GameObject obj)
    {
        obj.SetActive(false);
    }

    /// <summary>
    /// Targets without a UIWidget are skipped. Showing jumps the alpha to 0 and tweens it to 1 over
    /// 0.3 s. Hiding jumps it to 1, tweens it to 0 over 0.1 s and then calls
    /// OnActionComplete_FadeOut. When showing, the completion name stays empty.
    /// </summary>
    void Action_FadeChage(GameObject obj_Target, bool isHide = false)
    {
        UIWidget widget = obj_Target.GetComponent<UIWidget>();
        if (widget == null)
        {
            return;
        }
        string tempCompleteFunc = "";
        if (isHide)
        {
            tempCompleteFunc = "OnActionComplete_FadeOut";
        }

        if (isHide)
        {
            widget.alpha = 1.0f;
        }
        else
        {
            widget.alpha = 0.0f;
        }


        float __time = isHide ? 0.1f : 0.3f;
        float __from = isHide ? 1 : 0;
        float __to = isHide ? 0 : 1;
        // Each tweened value is written straight into the widget alpha.
        iTween.ValueTo(obj_Target, iTween.Hash("from", __from, "to", __to, "time", __time, "easeType", iTween.EaseType.linear, "onupdate", (System.Action<object>)((newVal) =>
        {
            widget.alpha = (float)newVal;
        }), "oncomplete", tempCompleteFunc, "oncompletetarget", this.gameObject, "oncompleteparams", obj_Target));
    }

    public void Animation_Appear()
    {
        myAnim["Anim_InfoPanelAppear"].speed = 1;
        myAnim["Anim_InfoPanelAppear"].time = 0;
        myAnim.Play("Anim_InfoPanelAppear");
    }
    /// <summary>
    /// Plays the appear clip backwards from its 0.5 s mark. It also removes the countdown loop so
    /// the time label stops updating while the panel is hidden.
    /// </summary>
    public void Anim_Hide()
    {
        Debug.Log("Animation_Hide"); myAnim["Anim_InfoPanelAppear"].speed = -1;
        myAnim["Anim_InfoPanelAppear"].time = 0.5f;
        myAnim.Play("Anim_InfoPanelAppear");

        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey);
    }

    string _strStopWatchKey = "BonusSpin_Info";
    /// <summary>
    /// The remaining time is in seconds; each second is 10,000,000 TimeSpan ticks. Each loop call
    /// subtracts __f, truncated to whole seconds, and formats days, hours, minutes and seconds as
    /// two digits each. For example, 90061 s with 61 s elapsed leaves 90000 s, which shows as 01,
    /// 01, 00, 00.
    /// </summary>
    void StartStopWatch(long __remainTime)
    {

        System.TimeSpan ts = new System.TimeSpan(__remainTime * 10000000);
        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopWatchKey, (float __f) =>
        {
            ts = new System.TimeSpan((__remainTime * 10000000) + ((long)__f * -10000000));

            lbl_RemainTime.text = string.Format(StringPack.GetString("STRING_SPIN_BONUS_SPIN_COIN_ENDTIME"),
                ts.Days.ToString("00"), ts.Hours.ToString("00"), ts.Minutes.ToString("00"), ts.Seconds.ToString("00"));
        });
    }

    /// <summary>
    /// Removes the countdown so StopWatchManager stops updating this panel's label after it is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey);
    }

}
