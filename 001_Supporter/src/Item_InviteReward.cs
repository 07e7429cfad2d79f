/*
 * Displays one invite reward slot. SetRewardValue fills its label from the string pack by slot
 * index. SetActive toggles a shadow sprite and swaps the label between two colours set in the
 * inspector.
 */
using UnityEngine;

public class Item_InviteReward : MonoBehaviour
{
    public UISprite sprShadow;
    public UILabel lblRewardValue;

    public Color color_rewardValue_Active;
    public Color color_rewardValue_Deactive;

    /// <summary>
    /// InviteProgress calls this with false for every slot at start, and with true as the invite
    /// count reaches each threshold.
    /// </summary>
    public void SetActive(bool isActive)
    {
        if(isActive)
        {
            sprShadow.gameObject.SetActive(true);
            lblRewardValue.color = color_rewardValue_Deactive;
        }
        else
        {
            sprShadow.gameObject.SetActive(false);
            lblRewardValue.color = color_rewardValue_Active;
        }
    }

    public void SetRewardValue(int index)
    {
        string sReward = "";

        // Only indices 0 to 4 have text; any other index leaves the label empty.
        switch(index)
        {
            case 0:
                sReward = StringPack.GetString(StringPack.KEY.STRING_SOCIAL_REWARD_0);
                break;
            case 1:
                sReward = StringPack.GetString(StringPack.KEY.STRING_SOCIAL_REWARD_1);
                break;
            case 2:
                sReward = StringPack.GetString(StringPack.KEY.STRING_SOCIAL_REWARD_2);
                break;
            case 3:
                sReward = StringPack.GetString(StringPack.KEY.STRING_SOCIAL_REWARD_3);
                break;
            case 4:
                sReward = StringPack.GetString(StringPack.KEY.STRING_SOCIAL_REWARD_4);
                break;
        }

        lblRewardValue.text = sReward;
    }

}
