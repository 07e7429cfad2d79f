/*
 * Sets up an eight-slot wheel whose slots run 4, 3, 2, 1 twice, and sends spin request 2 when
 * started. InitSpinData first runs the shared setup. Only on its first call does it then bind each
 * slot label under grb_num, give the slot an angle of 45 degrees times its index, and write its
 * number. OnClickStart acts only when no result is pending, no tween is running, the mini-game is
 * in its ready state and CheckClickState passes.
 */
using UnityEngine;

public class SpinSilver : SpinRoot
{
    public override void InitSpinData(System.Action<int> actionFunc)
    {
        base.InitSpinData(actionFunc);

        if (m_ArrayDataSpin == null)
        {
            // Each number appears on exactly two slots, 180 degrees apart, so IERotStop chooses
            // between two opposite angles.
            int[] arr = new int[] { 4, 3, 2, 1, 4, 3, 2, 1 };

            m_ArrayDataSpin = new DataSpin[8];
            for (int i = 0; i < m_ArrayDataSpin.Length; ++i)
            {
                m_ArrayDataSpin[i] = new DataSpin();
                string strPath = string.Format("grb_num/Sprite_{0}/Label_num", (i + 1).ToString("00"));
                m_ArrayDataSpin[i].label = myTF.transform.Find(strPath).GetComponent<UILabel>();
                m_ArrayDataSpin[i].rot = Vector3.forward * 45f * i;
                m_ArrayDataSpin[i].label.text = arr[i].ToString();
            }
        }
    }

    public override void OnOffSpin(bool b)
    {
        base.OnOffSpin(b);
    }

    public override void OnClickStart(GameObject obj)
    {
        if (m_DestNum == -1 && !m_IsTween)
        {
            if(ClassSingleton<ObserverMiniGame>.Instance.GetCurEvent() != MiniGame.eEvent.Evt_Api_GamePlayReady)
            {//아직 게임시작이안눌러저서 인트로 상태가 아니라면
                return;
            }
            if (CheckClickState(this) == false)
            {
                // A failed ticket or daily check turns auto-start off, so a held or automatic
                // start stops here instead of firing again.
                ClassSingleton<ObserverMiniGame>.Instance.GetSetIsAutoStart = false;
                return;
            }
                
            Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.EVENT_SPIN_BUTTON);

            // api 요청 또는 결과값 처리
            OnOffAniResult(false);
            ClassSingleton<ObserverMiniGame>.Instance.OnApiGamePlayReq(2);
        }
    }
}
