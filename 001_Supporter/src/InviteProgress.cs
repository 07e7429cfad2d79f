/*
 * Draws an invite-count progress bar and unlocks up to five reward markers at counts 1, 10, 30, 50
 * and 70. SetCurrentCount turns the count into a fill amount with TargetValue. It then either sets
 * that amount at once or tweens to it from the last animated value, and finally calls
 * RewardEnable. Start gives every reward slot its label and the inactive state.
 */
using UnityEngine;

public class InviteProgress : MonoBehaviour
{
    const float GUAGE_ROUND = 0.085f;
    const float GUAGE_BAR = 0.1435f;
    const int MAX_COUNT = 70;

    public UIButton btn_test_Counter;
    public UILabel lbl_testCount;
    public UISprite spr_Progress;

	public Item_InviteReward[] item_InviteReward;

    bool _isAnim = false;

    int curCount = 0;
    float fCurValue = 0;
    float fTargetValue = 0;

    void Start()
    {
        for(int i=0;i< item_InviteReward.Length;i++)
        {
            item_InviteReward[i].SetRewardValue(i);
            item_InviteReward[i].SetActive(false);
        }
    }

    public void SetCurrentCount(bool __isAnim,int __iCount)
    {
        // A count of zero returns early and leaves the bar and reward markers as they were.
        if (__iCount == 0)
            return;

        //진행바 채워지는 값
        fTargetValue = TargetValue(__iCount);

        if (__isAnim == true)
        {
            Anim_ProgressStart();
        }
        else
        {           
            // fCurValue is not updated on this path, so a later animated call tweens from the last
            // animated value rather than from this one.
            spr_Progress.fillAmount = fTargetValue;
        }

        //리워드 달성시 액션
        RewardEnable(__iCount);

        _isAnim = __isAnim;
    }

    /// <summary>
    /// Only switches markers on, never off: slots 0 to 4 open at counts 1, 10, 30, 50 and
    /// MAX_COUNT. Reaching 70 needs at least five entries in item_InviteReward.
    /// </summary>
    public void RewardEnable(int curCount)
    {
        if(curCount>0)
        {
            if (curCount >= 1)
            {
                //해금
                item_InviteReward[0].SetActive(true);
            }
        }

        if (curCount > 1)
        {
            if (curCount >= 10)
            {
                item_InviteReward[1].SetActive(true);
            }
        }

        if (curCount > 10)
        {
            if (curCount >= 30)
            {
                item_InviteReward[2].SetActive(true);
            }
        }

        if (curCount > 30)
        {
            if (curCount >= 50)
            {
                item_InviteReward[3].SetActive(true);
            }
        }

        if (curCount > 50)
        {
            if (curCount >= MAX_COUNT)
            {
                item_InviteReward[4].SetActive(true);
            }
        }
    }

    public void Anim_ProgressStart()
    {
        // Stopping first keeps an earlier tween from overwriting the fill while the new one runs.
        iTween.Stop(spr_Progress.gameObject);

        iTween.ValueTo(spr_Progress.gameObject, iTween.Hash(
            "from", fCurValue,
            "to", fTargetValue,
            "time", 1.5f,
            "easeType", iTween.EaseType.easeOutExpo,
            "onupdatetarget", spr_Progress.gameObject,
            "onupdate", new System.Action<object>((object newVal) => {
                float fvalue = (float)newVal;
                spr_Progress.fillAmount = fvalue;
                fCurValue = fvalue;
            })));
    }

    public float TargetValue(int __curCount)
    {
        float fvalue = 0;

        // The fill grows one count at a time. Count 1 adds GUAGE_ROUND. Counts 2 to 9 add
        // 0.0179375 each, 0.1435 in total, which equals GUAGE_BAR. Each multiple of 10 with an odd
        // tens digit adds GUAGE_ROUND, and every other count adds 0.0075526317. Example: count 10
        // gives 0.085 + 0.1435 + 0.085 = 0.3135, and count 70 sums to about 0.999. The loop does
        // not stop at MAX_COUNT.
        for(int i=1;i<=__curCount;i++)
        {
            if(i==1)
            {
                fvalue += GUAGE_ROUND;
            }
            else if(i>1&&i<10)
            {
                float fround = 0.0179375f;
                fvalue += fround;
            }
            else if(i%10==0)
            {
                if(((i/10)%2)!=0)
                {
                    fvalue += GUAGE_ROUND;
                }
                else
                {
                    float fround = 0.0075526317f;
                    fvalue += fround;
                }
            }
            else
            {
                float fround = 0.0075526317f;
                fvalue += fround;
            }
        }

        return fvalue;
    }
   
}
