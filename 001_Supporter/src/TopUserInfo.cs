/*
 * Holds inspector references and private state for the top user bar: photo, chips, nickname,
 * level, diamond count, gauge and free-refill object.
 */
using UnityEngine;

#region TopUserInfo

public class TopUserInfo : MonoBehaviour
{
    public UITexture texPhoto;
    [SerializeField]
    UILabel lblChip;
    public UILabel lblNickName;
    public UILabel lblLevel;
    public UILabel lblDiamondCnt;
    public UISprite sprGauge;
    public GameObject goFreeRefill;

    long _lAccount;
    long _lRakeBackMoney;
    byte _bRemainFreeRefillCount;
}
#endregion TopUserInfo
