/*
 * Fills the lobby profile panel: avatar texture, grade sprite, level, nickname, and two money rows
 * whose order follows LobbyManager's current view state. In the CHIP state chips go on the upper
 * row and gold on the lower; any other state swaps them. SetChip and SetGoodsImage must use the
 * same mapping so each icon sits beside its matching amount. EffectFreeGold_ProfileInfo starts two
 * coroutines that, after half a second, count the gold row up to the new total and float a green
 * "+amount" label beside it.
 */
using UnityEngine;
using System.Collections;

public class ProfileInfo : MonoBehaviour
{
    [Header("Fileds")]
    [SerializeField] private UITexture _texProfile;
    [SerializeField] private UISprite _sprGrade;

    [SerializeField] private UISprite _sprIconGoods_Up;
    [SerializeField] private UISprite _sprIconGoods_Down;

    [SerializeField] private UILabel _lblLevel;
    [SerializeField] private UILabel _lblNickName;
    [SerializeField] private UILabel _lblGoodsUp;
    [SerializeField] private UILabel _lblGoodsDown;

    private LobbyManager.VIEW_STATE _CurViewState;

    public void ChangeParent(Transform parent)
    {
        // The object stays inactive while it is moved and refreshed, and is reactivated only once
        // labels and icons match the new view state.
        gameObject.SetActive(false);
        Transform myTr = transform;
        myTr.parent = parent;
        myTr.localPosition = Vector3.zero;
        myTr.localScale = Vector3.one;

        // The chip amount shown is account money plus play money.
        SetChip(GlobalData.lAccountMoney + GlobalData.lPlayMoney);
        SetGoodsImage();

        gameObject.SetActive(true);
    }

    public void SetProfileImage(int iUsn)
    {
        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(iUsn, _texProfile);
    }

    public void SetProfileImage(Texture2D __texProfile)
    {
        _texProfile.mainTexture = __texProfile;
    }

    public void SetGrade(byte __bUserLevel)
    {
        _sprGrade.spriteName                    = GameManager.Instance.getUserGradeImgFileName(__bUserLevel);
    }

    public void SetLevel(string __strLevel)
    {
        _lblLevel.text                          = __strLevel;
    }

    public void SetNickName(string __strNickName)
    {
        _lblNickName.text                       = __strNickName;
    }

    public void SetChip(long __lChipValue)
    {
        // The state is read again on every call, so the rows follow whichever view is current when
        // money changes.
        _CurViewState = LobbyManager.Instance.CUR_VIEW_STATE;
        // Bottom : 칩 / gold
        // TOP : gold / 칩
        if( _CurViewState == LobbyManager.VIEW_STATE.CHIP )
        {
            _lblGoodsUp.text                    = GameManager.Instance.ToStringMoney(__lChipValue, Define.eMoneyType.MONEY_DEFAULT);
            _lblGoodsDown.text                  = GameManager.Instance.ToStringMoney(GlobalData.lAccountGold, Define.eMoneyType.MONEY_GOLD);
        }
        else
        {
            _lblGoodsUp.text                    = GameManager.Instance.ToStringMoney(GlobalData.lAccountGold, Define.eMoneyType.MONEY_GOLD);
            _lblGoodsDown.text                  = GameManager.Instance.ToStringMoney(__lChipValue, Define.eMoneyType.MONEY_DEFAULT);
        }
    }

    private void SetGoodsImage()
    {
        _CurViewState                           = LobbyManager.Instance.CUR_VIEW_STATE;
        // Bottom : 칩 / gold
        // TOP : gold / 칩
        if( _CurViewState == LobbyManager.VIEW_STATE.CHIP )
        {
            _sprIconGoods_Up.spriteName         = "Lobby_icon_chip";
            // Each icon gets a fixed pixel size that depends on which row it is in.
            _sprIconGoods_Up.SetDimensions(30, 30);
            _sprIconGoods_Down.spriteName       = "Lobby_icon_gold";        
            _sprIconGoods_Down.SetDimensions(28, 27);            
        }
        else
        {
            _sprIconGoods_Up.spriteName         = "Lobby_icon_gold";
            _sprIconGoods_Up.SetDimensions(40, 38);
            _sprIconGoods_Down.spriteName       = "Lobby_icon_chip";        
            _sprIconGoods_Down.SetDimensions(20, 20);  
        }
    }

    /// <summary>
    /// tmpAccountGold is the gold before the gain. GlobalData.lAccountGold must already hold the
    /// new total, because both the count-up and the "+" text use the difference between the two.
    /// </summary>
    public void EffectFreeGold_ProfileInfo(long tmpAccountGold)
    {
        StartCoroutine(IEEffectFreeGoldUp(tmpAccountGold));
        StartCoroutine(IEEffectFreeGoldPlus(GameManager.Instance.ToStringMoney(GlobalData.lAccountGold - tmpAccountGold, Define.eMoneyType.MONEY_GOLD)));
    }

    IEnumerator IEEffectFreeGoldUp(long tmpAccountGold)
    {
        yield return new WaitForSeconds(0.5f);
        // Picks the row that holds gold in the current layout, the same mapping SetChip uses.
        UILabel lblGold = LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP ? _lblGoodsDown : _lblGoodsUp;
        // The step is one fiftieth of the gain, but at least 1, so the count takes about 50
        // updates. Example: a gain of 1000 steps by 20 through i = 0…1000. A gain of 0 runs once
        // with i = 0, and a negative gain skips the loop.
        for (long i = 0; i <= GlobalData.lAccountGold - tmpAccountGold; i += System.Math.Max(1L, (GlobalData.lAccountGold - tmpAccountGold) / 50))
        {
            lblGold.text = GameManager.Instance.ToStringMoney(tmpAccountGold + i, Define.eMoneyType.MONEY_GOLD);
            yield return new WaitForSeconds(0.005f);
        }

        // The final set gives the exact total when the step does not divide the gain. Example: a
        // gain of 105 steps by 2 and the loop stops at 104.
        lblGold.text = GameManager.Instance.ToStringMoney(GlobalData.lAccountGold, Define.eMoneyType.MONEY_GOLD);
    }

    IEnumerator IEEffectFreeGoldPlus(string totalGold)
    {
        yield return new WaitForSeconds(0.5f);
        UILabel lblGold = LobbyManager.Instance.CUR_VIEW_STATE == LobbyManager.VIEW_STATE.CHIP ? _lblGoodsDown : _lblGoodsUp;
        Vector3 pos = DirectionManager.Instance.GetCalculatePos(lblGold.gameObject);
        // Starts the floating label to the right of the gold label, past its width plus 30 units.
        pos.x += lblGold.width + 30;

        // NGUI colour markup: "[-]" ends any earlier colour and "[60FF67]" colours the text green.
        string str = "[-][60FF67]+ " + totalGold;
        GameObject obj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, str, "");
        Vector3 endPos = pos;
        endPos.y += 20f;

        // The label rises 20 units while its alpha goes from 1 to 0. Scale stays at 1.
        DirectionManager.Instance.Move(obj, pos, endPos, 1f, 0.3f, new PassParam(true), null, iTween.EaseType.easeOutSine);
        DirectionManager.Instance.Scale(obj, Vector3.one * 1f, Vector3.one * 1f, 1f, 0.01f);
        DirectionManager.Instance.Alpha(obj, 1f, 0, 1f, 0.3f);
    }
}
