/*
 * Drives an eight-slot prize wheel shared by the Basic, Silver and Gold variants, which fill
 * m_ArrayDataSpin after base.InitSpinData. Pressing the centre sprite fires one spin request, and
 * holding it past 1.5 seconds switches auto-start on. IERotStop reads m_DestNum when it starts, so
 * DEST_NUM must be set before InitTweenRot. InitTweenRot starts a looping rotation while
 * IEDirRotLabel enlarges the label in view, and IERotStop slows the loop and snaps it onto a slot
 * with that number. onFinished then shows the prize, plays the result animation and reports the
 * number through the stored callback, and SetInitControlData must run before the next click is
 * accepted.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniGame;

/// <summary>
/// Pairs one slot's number label with the wheel rotation that IERotStop and SetInitRot apply to
/// show that slot.
/// </summary>
public class DataSpin
{
    public UILabel label;
    public Vector3 rot;
}

public abstract class SpinRoot : MonoBehaviour
{
    /// <summary>
    /// These bound the random rate, picked once per spin in IERotStop, at which the loop duration
    /// grows; a higher value slows the wheel sooner.
    /// </summary>
    protected float fMixRange = 4.0f;
    protected float fMaxRange = 6.5f;

    public Transform myTF;

    public GameObject m_RotObject;
    public Animator m_Animator;

    public UILabel m_Label_prizeNum;
    public UILabel m_Label_prizeNum_wh;
    public UILabel m_Label_SpinName;

    protected DataSpin[] m_ArrayDataSpin;
    protected System.Action<int> m_ActionFunc;
    protected bool m_IsVisible;
    protected bool m_IsTween;

    public bool IS_VISIBLE { get { return m_IsVisible; } }

    protected int m_Index;
    /// <summary>
    /// -1 means no result is pending; subclass OnClickStart only acts while it holds -1.
    /// </summary>
    protected int m_DestNum = -1;
    public int DEST_NUM { get { return m_DestNum; } set { m_DestNum = value; } }

    /// <summary>
    /// Seconds the current press has been held, reset at the start of each IECheckLongClick run.
    /// </summary>
    private float _CheckLongClick = 0;

    /// <summary>
    /// 최초 한번 초기화할 데이터.
    /// </summary>
    /// <param name="actionFunc"></param>
    public virtual void InitSpinData(System.Action<int> actionFunc)
    {
        myTF = this.transform;
        m_RotObject = transform.Find("grb_num").gameObject;
        m_ActionFunc = actionFunc;
        // The Animator sits on the parent object, so OnOffSpin toggling its GameObject also shows
        // or hides this wheel.
        m_Animator = myTF.parent.GetComponent<Animator>();

        Util.SafeFindComponent<UILabel>(ref m_Label_prizeNum, this.transform.parent, "grb_prizeNum/Label_prizeNum");      //상금숫자
        Util.SafeFindComponent<UILabel>(ref m_Label_prizeNum_wh, this.transform.parent, "grb_prizeNum/Label_prizeNum_wh");      //상금숫자
        
        GameObject grb_centerAct = this.transform.parent.Find("grb_prizeNum/Sprite_centerAct_00").gameObject;
        // The collider is added at run time so the centre sprite receives presses, and its onPress
        // goes to OnPressStart rather than straight to a click.
        grb_centerAct.AddComponent<BoxCollider>().size = new Vector3(180, 180, 0);
        grb_centerAct.AddComponent<UIEventListener>().onPress = OnPressStart;   //Start버튼 클릭

        m_Label_SpinName = this.transform.parent.Find("grb_prizeNum/Sprite_centerAct_00").GetComponentInChildren<UILabel>();  //Spin이름
        SetLabel_SpinName("SPIN");
    }

    /// <summary>
    /// GameResult, Open/Close 시 동작할 함수...
    /// </summary>
    /// <param name="b"></param>
    public virtual void OnOffSpin(bool b)
    {
        // Deactivating the parent also deactivates this object, which runs OnDisable and removes
        // any running rotation tween.
        m_IsVisible = b;
        m_Animator.gameObject.SetActive(b);
    }

    public virtual void OnClickStart(GameObject obj) { }

    public virtual void OnPressStart(GameObject go, bool state)
    {
        // A press starts the hold timer. Release stops it and, unless auto-start is on by then,
        // counts as one normal click, so a long press that already set auto-start fires no second
        // click.
        if (state)
        {
            StartCoroutine("IECheckLongClick");
            Debug.Log("OnPressStart");
        }
        else
        {
            StopCoroutine("IECheckLongClick");

            if (ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart == false)
            {
                OnClickStart(null);
            }
        }
    }

    IEnumerator IECheckLongClick()
    {
        float StartTime = 1.5f;
        _CheckLongClick = 0f;
        while (true)
        {
            _CheckLongClick += Time.deltaTime;

            if (_CheckLongClick > StartTime) //1.5s이상 누르고 있을경우 Start버튼이 한번 실행
            {
                ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart = true;
                OnClickStart(null);
                ClassSingleton<ObserverMiniGame>.Instance.UpdateLabelAuto();

                TrackingManager.Instance.InAppEvent("mini_auto_spin");
                break;
            }
            else
            {
                // While the press is held under 1.5 seconds with auto on, auto is cleared, so the
                // release that follows counts as a manual click.
                if (ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart == true) //오토일때 누르면 수동으로 가능(오토일때 버튼이 사라지기에 필요)
                {
                    ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart = false;
                    ClassSingleton<ObserverMiniGame>.Instance.UpdateLabelAuto();
                }
            }
            yield return null;
        }
    }

    public virtual void OnDisable()
    {
        if (null != m_RotObject)
        {
            NGUITools.Destroy(m_RotObject.GetComponent<TweenRotation>());
        }
    }

    public void InitTweenRot()
    {
        // m_IsTween blocks further clicks until SetInitControlData clears it.
        m_IsTween = true;
        TweenRotation tr = TweenRotation.Begin(m_RotObject, 0.1f, Quaternion.identity);
        tr.from = m_RotObject.transform.localEulerAngles;
        // Each 0.1 second loop turns the wheel one full turn backwards from its current angle;
        // IERotStop later lengthens this duration to slow it.
        tr.to = new Vector3(0, 0, (m_RotObject.transform.localEulerAngles.z + (-360)));
        tr.method = UITweener.Method.Linear;
        tr.style = UITweener.Style.Loop;
        tr.ignoreTimeScale = false;
        tr.duration = 0.1f;
        tr.ResetToBeginning();

        // Both coroutines are stopped by name before restarting, so a repeated call leaves one
        // copy of each; starting them by string is what lets StopCoroutine find them by name.
        StopCoroutine("IERotStop");
        StopCoroutine("IEDirRotLabel");
        StartCoroutine("IERotStop", tr);
        StartCoroutine("IEDirRotLabel", tr);
    }

    IEnumerator IEDirRotLabel()
    {
        int offset = 13;
        int oldIndex = m_Index;

        Transform tf = m_RotObject.transform;
        while (true)
        {
            if (null != m_RotObject)
            {
                // Each band is 19 degrees wide: z of 20 lies between 13 and 32 and gives index 0,
                // z of 60 gives 1, and an angle such as 40 matches no band and keeps the previous
                // index.
                if (tf.localEulerAngles.z > (0 + offset) && tf.localEulerAngles.z < (45 - offset))
                {
                    m_Index = 0;
                }
                else if (tf.localEulerAngles.z > (45 + offset) && tf.localEulerAngles.z < (90 - offset))
                {
                    m_Index = 1;
                }
                else if (tf.localEulerAngles.z > (90 + offset) && tf.localEulerAngles.z < (135 - offset))
                {
                    m_Index = 2;
                }
                else if (tf.localEulerAngles.z > (135 + offset) && tf.localEulerAngles.z < (180 - offset))
                {
                    m_Index = 3;
                }
                else if (tf.localEulerAngles.z > (180 + offset) && tf.localEulerAngles.z < (225 - offset))
                {
                    m_Index = 4;
                }
                else if (tf.localEulerAngles.z > (225 + offset) && tf.localEulerAngles.z < (270 - offset))
                {
                    m_Index = 5;
                }
                else if (tf.localEulerAngles.z > (270 + offset) && tf.localEulerAngles.z < (315 - offset))
                {
                    m_Index = 6;
                }
                else if (tf.localEulerAngles.z > (315 + offset) && tf.localEulerAngles.z < (360 - offset))
                {
                    m_Index = 7;
                }

                // Every label drops to 70 and only the current index rises to 90, so exactly one
                // slot looks enlarged.
                for (int i = 0; i < m_ArrayDataSpin.Length; ++i)
                {
                    m_ArrayDataSpin[i].label.fontSize = 70;
                }
                m_ArrayDataSpin[m_Index].label.fontSize = 90;

                // The move sound plays only when the index changes, once for each slot passed.
                if(oldIndex != m_Index)
                {
                    Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_SPIN_MOVE2);       //스핀 숫자 사운드...
                    oldIndex = m_Index;
                }
            }
            yield return null;
        }
    }

    IEnumerator IERotStop(TweenRotation tr)
    {
        // The target is found by label text, so m_DestNum must equal one of the numbers the
        // subclass wrote; if several slots match, one of their angles is chosen at random.
        string strDest = m_DestNum.ToString();
        Vector3 destVec = Define.NO_POSITION;
        WaitForSeconds ws = YieldCache.WaitForSeconds(0.01f);
        if (m_ArrayDataSpin != null)
        {
            List<Vector3> listCnt = new List<Vector3>();
            for (int i = 0; i < m_ArrayDataSpin.Length; ++i)
            {
                if (m_ArrayDataSpin[i].label.text == strDest)
                {
                    listCnt.Add(m_ArrayDataSpin[i].rot);
                }
            }

            if (listCnt.Count > 0)
            {
                destVec = listCnt[UnityEngine.Random.Range(0, listCnt.Count)];
            }
            else
            {
                // With no match destVec stays NO_POSITION, the slowing loop is skipped and only
                // the click animation is turned off.
                Debug.LogError("Not Have Num== " + m_DestNum);
            }
        }

        // For example, an offset of 5 adds about 0.08 seconds per pass at 60 frames per second,
        // lengthening each revolution until the duration passes 2.5.
        float offset = UnityEngine.Random.Range(fMixRange, fMaxRange);
        yield return YieldCache.WaitForSeconds(0.1f);
        Transform tf = m_RotObject.transform;
        while (destVec != Define.NO_POSITION)
        {
            if (tr.duration <= 2.5f)
            {
                tr.duration += (Time.deltaTime * offset);
            }

            yield return ws;
            // From a duration of 2 the wheel is caught once its angle lies within 40 degrees above
            // the target: for a target of 90, an angle of 110 switches to a single BounceIn move
            // down to 90.
            if (tr.duration >= 2f)
            {
                float temp = tr.duration;
                if (null != tr)
                {
                    if (tf.localEulerAngles.z >= destVec.z && tf.localEulerAngles.z <= destVec.z + 40f)
                    {
                        tr.from = tf.localEulerAngles;
                        tr.to = destVec;
                        tr.style = UITweener.Style.Once;
                        tr.method = UITweener.Method.BounceIn;
                        // The final move is 1.0 to 1.5 seconds shorter than the current loop; a
                        // loop of 2.3 gives between 0.8 and 1.3 seconds.
                        tr.duration = temp + UnityEngine.Random.Range(-1.5f, -1.0f);
                        tr.ignoreTimeScale = false;
                        // onFinished runs when this one-shot tween ends, and the break lets
                        // IERotStop exit.
                        EventDelegate.Add(tr.onFinished, onFinished);
                        tr.ResetToBeginning();

                        break;
                    }
                }
            }
            
            yield return null;
        }

        OnOffAniClick(false);
    }

    public void onFinished()
    {
        // Stopping the label tracker keeps m_Index on the slot where the wheel stopped, which
        // IECheckAniEndisResult then uses.
        StopCoroutine("IERotStop");
        StopCoroutine("IEDirRotLabel");

        m_Label_prizeNum.text = m_DestNum.ToString();
        m_Label_prizeNum_wh.text = m_DestNum.ToString();

        OnOffAniClick(false);
        OnOffAniResult(true);

        // m_DestNum is not reset here; it stays set until SetInitControlData, so clicks remain
        // blocked meanwhile.
        NGUITools.Destroy(m_RotObject.GetComponent<TweenRotation>());
        if (m_ActionFunc != null)
        {
            m_ActionFunc.Invoke(m_DestNum);
        }          
    }

    public void SetInitControlData()
    {
        m_IsTween = false;
        m_DestNum = -1;

        OnOffAniClick(false);
    }

    public void SetInitRot()
    {
        if (null != m_RotObject && m_ArrayDataSpin != null)
        {
            // Starts the wheel on a randomly chosen slot angle, and does nothing before
            // InitSpinData has filled the slots.
            m_RotObject.transform.localEulerAngles = m_ArrayDataSpin[UnityEngine.Random.Range(0, m_ArrayDataSpin.Length)].rot;
        }
    }

    public void OnOffAniClick(bool b)
    {
        if(b)
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_SPIN_MOVE);

        m_Animator.SetBool("ButtonClick", b);
        
    }
    public void OnOffAniResult(bool b)
    {
        m_Animator.SetBool("isResult", b);

        if (b)
        {
            StopCoroutine("IECheckAniEndisResult");
            // The check is restarted rather than stacked, so repeated true calls wait for a single
            // result animation.
            StartCoroutine("IECheckAniEndisResult");
        }
    }

    public void OnOffAniAuto(bool b)
    {
        // SetBool is skipped while the animator is inactive or disabled, such as after
        // OnOffSpin(false).
        if (m_Animator.isActiveAndEnabled)
            m_Animator.SetBool("isAuto", b);
    }

    IEnumerator IECheckAniEndisResult()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_SPINNUMBER_WIN, 0, 0f);
        // The winning label is hidden while the result animation plays. It returns at size 90 once
        // EventGame1_SpinResult reaches normalizedTime 1 and a further 0.5 seconds pass.
        m_ArrayDataSpin[m_Index].label.fontSize = 0;
        WaitForSeconds ws = YieldCache.WaitForSeconds(0.1f);
        while (true)
        {
            AnimatorStateInfo astate = m_Animator.GetCurrentAnimatorStateInfo(0);
            if (astate.IsName("Base Layer.EventGame1_SpinResult"))
            {
                if (astate.normalizedTime >= 1f)
                {
                    break;
                }
            }

            yield return ws;
        }

        yield return YieldCache.WaitForSeconds(0.5f); //스핀 결과값 후 사운드 재생될 동안 기다림
        m_ArrayDataSpin[m_Index].label.fontSize = 90;

        ClassSingleton<ObserverMiniGame>.Instance.ChangeEvent(eEvent.Evt_Api_SpinProcessEnd, true);
    }

    public bool CheckClickState(SpinRoot spin)  //클릭가능일때 true.
    {
        // The daily limit is checked before tickets, so at the limit its message shows even when
        // tickets remain.
        if(ClassSingleton<ObserverMiniGame>.Instance.userInfo.TodayCount >= Define.DAY_MAX_CNT)
        {
            Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG9"), ToastPopup.ePos.ePos_Center, true);
            return false;
        }

        // Each wheel checks its own ticket count: Basic uses Ticket1, Silver uses Ticket2, and any
        // other type uses Ticket3.
        if (spin is SpinBasic)
        {           //Basic
            if (ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket1 > 0)
            {
                return true;
            }
            else
            {
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG8"), ToastPopup.ePos.ePos_Center, true);
                return false;
            }
        }
        else if(spin is SpinSilver)
        {           //Silver
            if (ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket2 > 0)
            {
                return true;
            }
            else
            {
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG8"), ToastPopup.ePos.ePos_Center, true);
                return false;
            }
        }
        else
        {           //Gold
            if (ClassSingleton<ObserverMiniGame>.Instance.userInfo.Ticket3 > 0)
            {
                return true;
            }
            else
            {
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_EVENTGAME1_MAIN_MSG8"), ToastPopup.ePos.ePos_Center, true);
                return false;
            }
        }
    }

    public void SetLabel_SpinName(string name)
    {
        m_Label_SpinName.text = name;
    }
}
